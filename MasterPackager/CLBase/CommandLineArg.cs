using System;

namespace MasterPackager.CLBase
{
    /// <summary>
    /// A command-line flag and, where it may be left out, the supplier of its default value.
    /// </summary>
    public class CommandLineArg
    {
        public CommandLineArg(string name, Func<string> defaultValueSupplier = null)
        {
            Name = name;
            DefaultValueSupplier = defaultValueSupplier;
        }

        public string Name { get; }

        public Func<string> DefaultValueSupplier { get; }
    }
}
