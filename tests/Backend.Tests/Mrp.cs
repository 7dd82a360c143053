using System;
using System.IO;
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
    }

    [CollectionDefinition("mrp", DisableParallelization = true)]
    public class MrpCollection
    {
    }
}
