/*
 * Lets commands read flags from their argument array; GetParamValue and ContainsParam both find a
 * flag through IndexOf, so both ignore case in the same way.
 */
using System;

namespace MasterPackager.CLBase
{
    /// <summary>
    /// Base of the commands that read flags: flags are matched ignoring case and a flag's value
    /// is the argument that follows it.
    /// </summary>
    public abstract class CLCommand : ICLCommand
    {
        public abstract string[] Commands { get; }

        public abstract void Execute(string[] args);

        /// <summary>
        /// An absent flag takes its default or throws. For args ["-out", "C:\\pkg"] and flag
        /// "-OUT", the index is 0 and the result is "C:\\pkg".
        /// </summary>
        protected static string GetParamValue(string[] args, CommandLineArg arg)
        {
            var argIndex = IndexOf(args, arg);
            if (argIndex < 0)
            {
                if (arg.DefaultValueSupplier == null)
                {
                    throw new UnsupportedCLArgException($"{arg.Name} argument is missing");
                }

                return arg.DefaultValueSupplier();
            }

            // A flag that comes last, or is followed by an empty argument, throws even when it has
            // a default.
            if (argIndex + 1 >= args.Length || string.IsNullOrEmpty(args[argIndex + 1]))
            {
                throw new UnsupportedCLArgException($"{arg.Name} argument value is missing");
            }

            return args[argIndex + 1];
        }

        protected static bool ContainsParam(string[] args, CommandLineArg arg)
        {
            return IndexOf(args, arg) >= 0;
        }

        private static int IndexOf(string[] args, CommandLineArg arg)
        {
            return Array.FindIndex(args, a => arg.Name.Equals(a, StringComparison.OrdinalIgnoreCase));
        }
    }
}
