/*
 * The test class derives from CLCommand so its facts can call GetParamValue and ContainsParam
 * directly. Commands and Execute are there only to complete the base class. The two flags cover a
 * required argument and one with a default of "300".
 */
using MasterPackager.CLBase;
using Xunit;

namespace Backend.Tests
{
    public class CLCommandTests : CLCommand
    {
        private static readonly CommandLineArg Required = new CommandLineArg("-Name");

        /// <summary>
        /// The default comes from a delegate and is used only when the flag is absent.
        /// </summary>
        private static readonly CommandLineArg Optional = new CommandLineArg("-Size", () => "300");

        public override string[] Commands => new[] { "test" };

        public override void Execute(string[] args)
        {
        }

        [Fact]
        public void FlagIsMatchedIgnoringCaseAndGivesTheNextArgument()
        {
            // The lower-case flags still match "-Name" and "-Size". Each value is the argument
            // that follows its flag.
            var args = new[] { "test", "-name", "value", "-size", "5" };

            Assert.Equal("value", GetParamValue(args, Required));
            Assert.Equal("5", GetParamValue(args, Optional));
            Assert.True(ContainsParam(args, Required));
        }

        [Fact]
        public void AbsentFlagGivesItsDefault()
        {
            Assert.Equal("300", GetParamValue(new[] { "test" }, Optional));
            Assert.False(ContainsParam(new[] { "test" }, Optional));
        }

        [Fact]
        public void AbsentFlagWithoutDefaultOrWithoutValueThrows()
        {
            var missing = Assert.Throws<UnsupportedCLArgException>(() => GetParamValue(new[] { "test" }, Required));
            Assert.Equal("-Name argument is missing", missing.Message);

            // Here the flag is the last argument, so no value follows it. This produces a
            // different message from an absent flag.
            var noValue = Assert.Throws<UnsupportedCLArgException>(() => GetParamValue(new[] { "test", "-NAME" }, Required));
            Assert.Equal("-Name argument value is missing", noValue.Message);
        }
    }
}
