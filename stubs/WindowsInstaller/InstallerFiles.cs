// Stand-in for Windows Installer (msi.dll), which these machines lack: keeps one database's
// summary info, tables and streams in one JSON file instead of the MSI format, and a
// transform's table differences in a JSON file instead of the MST format.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace WindowsInstaller
{
    public class InstallerTable
    {
        public string Name { get; set; }

        public List<string> Columns { get; set; } = new List<string>();

        public List<string> PrimaryKeys { get; set; } = new List<string>();

        public List<List<string>> Rows { get; set; } = new List<List<string>>();
    }

    public class InstallerDatabaseFile
    {
        public Dictionary<string, string> SummaryInfo { get; set; } = new Dictionary<string, string>();

        public List<InstallerTable> Tables { get; set; } = new List<InstallerTable>();

        public Dictionary<string, byte[]> Streams { get; set; } = new Dictionary<string, byte[]>();
    }

    public class InstallerTransformFile
    {
        public List<InstallerTable> Tables { get; set; } = new List<InstallerTable>();
    }

    public static class InstallerFile
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { WriteIndented = true };

        public static T Read<T>(string path)
        {
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), Options);
        }

        public static void Write<T>(string path, T content)
        {
            File.WriteAllText(path, JsonSerializer.Serialize(content, Options));
        }
    }
}
