// Stand-in for cabinet.dll, which these machines lack: writes a cabinet as a zip archive
// instead of the cabinet format, its compression mapped from the package's CompressionLevel.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using PackageCompressionLevel = MasterPackager.Package.CompressionLevel;

namespace Cabinet
{
    public static class CabinetWriter
    {
        private static readonly IDictionary<PackageCompressionLevel, CompressionLevel> CompressionMapping = new Dictionary<PackageCompressionLevel, CompressionLevel>()
        {
            { PackageCompressionLevel.None, CompressionLevel.NoCompression },
            { PackageCompressionLevel.Min, CompressionLevel.Fastest },
            { PackageCompressionLevel.Normal, CompressionLevel.Optimal },
            { PackageCompressionLevel.Max, CompressionLevel.SmallestSize }
        };

        /// <summary>
        /// Writes the cabinet at cabinetPath holding each source file under its name in the cabinet.
        /// </summary>
        public static void Create(string cabinetPath, IEnumerable<KeyValuePair<string, string>> namesAndSourcePaths, PackageCompressionLevel compressionLevel)
        {
            using (var file = File.Create(cabinetPath))
            using (var archive = new ZipArchive(file, ZipArchiveMode.Create))
            {
                foreach (var nameAndSourcePath in namesAndSourcePaths)
                {
                    archive.CreateEntryFromFile(nameAndSourcePath.Value, nameAndSourcePath.Key, CompressionMapping[compressionLevel]);
                }
            }
        }
    }
}
