using System;
using System.IO;
using Backend.Tests.Capture;
using MasterRepackagerCL;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Runs mrp's start in process and gives back its exit code and what it printed.
    /// </summary>
    public static class Mrp
    {
        private static readonly object ConsoleLock = new object();

        public static (int ExitCode, string Output) Run(params string[] args)
        {
            lock (ConsoleLock)
            {
                var original = Console.Out;
                var writer = new StringWriter();
                Console.SetOut(writer);
                try
                {
                    var exitCode = Program.Main(args);
                    return (exitCode, writer.ToString());
                }
                finally
                {
                    Console.SetOut(original);
                }
            }
        }

        /// <summary>
        /// Captures the app folder and the registry file into snapshotDir before and after the
        /// change, and gives the two snapshots' paths.
        /// </summary>
        public static (string First, string Second) CaptureAround(string snapshotDir, string app, string registryFile, Action change)
        {
            var first = Path.Combine(snapshotDir, "first.mrps");
            var second = Path.Combine(snapshotDir, "second.mrps");
            using (new MrpSettings(snapshotDir, app, registryFile))
            {
                Assert.Equal(0, Run("capture", first).ExitCode);
                change();
                Assert.Equal(0, Run("capture", second).ExitCode);
            }

            return (first, second);
        }
    }

    [CollectionDefinition("mrp", DisableParallelization = true)]
    public class MrpCollection
    {
    }
}
