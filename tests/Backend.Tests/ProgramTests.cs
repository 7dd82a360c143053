/*
 * Runs mrp with no arguments, with -h, and with an unknown command, then checks the exit code and
 * the printed text.
 */
using System;
using Xunit;

namespace Backend.Tests
{
    [Collection("mrp")]
    public class ProgramTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("-h")]
        public void HelpPrintsUsageAndExitsZero(string command)
        {
            // The null case runs mrp with no arguments at all.
            var (exitCode, output) = command == null ? Mrp.Run() : Mrp.Run(command);

            Assert.Equal(0, exitCode);
            // The usage lines must appear as one block separated by the platform's line ending,
            // and no INFO log line may appear.
            Assert.Contains(Environment.NewLine + "Usage:" + Environment.NewLine + "   mrp [command] [args...]" + Environment.NewLine, output);
            Assert.DoesNotContain("INFO", output);
        }

        [Fact]
        public void UnknownCommandLogsErrorThenHelpAndExitsOne()
        {
            var (exitCode, output) = Mrp.Run("nosuch");

            // An unknown command exits with 1 and prints both the error and the list of commands.
            Assert.Equal(1, exitCode);
            Assert.Contains("ERROR Unknown command: nosuch", output);
            Assert.Contains("Available commands:", output);
        }
    }
}
