using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace MasterRepackager.Config
{
    /// <summary>
    /// mrp's settings, read from the JSON file shipped beside it. Paths may hold %VARIABLES%;
    /// a relative RegistryFile is taken from mrp's own folder.
    /// </summary>
    public class MrpAppSettingsConfig
    {
        /// <summary>Where capture writes a snapshot when no path is given.</summary>
        public string SnapshotDir { get; set; }

        /// <summary>The folders that capture walks; the system drive's root unless the settings name others.</summary>
        public List<string> FoldersToCapture { get; set; } = new List<string>
        {
            // Machines without drives have one root.
            OperatingSystem.IsWindows() ? Path.GetPathRoot(Environment.SystemDirectory) : "/"
        };

        /// <summary>The .reg file that stands in for the machine's registry.</summary>
        public string RegistryFile { get; set; }

        public static MrpAppSettingsConfig Load(string path)
        {
            return JsonSerializer.Deserialize<MrpAppSettingsConfig>(File.ReadAllText(path));
        }
    }
}
