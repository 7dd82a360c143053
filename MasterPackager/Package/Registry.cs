using Microsoft.Win32;

namespace MasterPackager.Package
{
    /// <summary>
    /// A registry value of a package. Key is the full key path with its hive
    /// (HKEY_LOCAL_MACHINE\SOFTWARE\...), Name is empty for the key's default value, Value is text:
    /// a string as it is, a DWord as its decimal number, binary data as hex digits.
    /// </summary>
    public class Registry
    {
        public string Key { get; set; }

        public string Name { get; set; }

        public RegistryValueKind Type { get; set; }

        public string Value { get; set; }
    }
}
