using System.Collections.Generic;

namespace MasterPackager.Package
{
    /// <summary>
    /// What an MSI is built from: its files and registry values, where it is written and how its
    /// cabinets are made.
    /// </summary>
    public class MsiPackage
    {
        public CompressionLevel CompressionLevel { get; set; }

        public string OutputDirectory { get; set; }

        public string OutputFileName { get; set; }

        /// <summary>
        /// "#Disk.cab" stores the cabinets as streams inside the database, "Disk.cab" writes them
        /// beside it.
        /// </summary>
        public string CabName { get; set; }

        public long CabSizeInBytes { get; set; }

        public Platform Platform { get; set; }

        public List<FileSystemEntry> FileSystemEntries { get; set; } = new List<FileSystemEntry>();

        public List<Registry> Registries { get; set; } = new List<Registry>();
    }
}
