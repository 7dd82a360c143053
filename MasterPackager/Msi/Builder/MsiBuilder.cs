using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cabinet;
using MasterPackager.Commons;
using MasterPackager.Database;
using MasterPackager.Logging;
using MasterPackager.Package;
using Microsoft.Win32;
using Registry = MasterPackager.Package.Registry;

namespace MasterPackager.Msi.Builder
{
    /// <summary>
    /// Builds an installer database that installs a package's files and registry values: one
    /// component a file and one a registry key, all in one feature, the files packed into cabinets
    /// of at most CabSizeInBytes each, stored inside the database ("#Disk.cab") or beside it
    /// ("Disk.cab").
    /// </summary>
    public class MsiBuilder
    {
        private const string TargetDir = "TARGETDIR";

        private const string FeatureName = "MainFeature";

        // msidbComponentAttributes64bit and msidbComponentAttributesRegistryKeyPath.
        private const int Component64BitAttribute = 256;

        private const int ComponentRegistryKeyPathAttribute = 4;

        private static readonly IDictionary<string, int> RegistryRoots = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "HKEY_CLASSES_ROOT", 0 },
            { "HKEY_CURRENT_USER", 1 },
            { "HKEY_LOCAL_MACHINE", 2 },
            { "HKEY_USERS", 3 }
        };

        public void Build(MsiPackage package, MsiBuildSettings settings)
        {
            var progress = settings.ProgressCallback;
            progress.SetMessage("Reading source files...");
            var files = this.GetReadableFiles(package.FileSystemEntries, settings);

            if (package.OutputDirectory.IsNotEmpty())
            {
                Directory.CreateDirectory(package.OutputDirectory);
            }

            var msiPath = Path.Combine(package.OutputDirectory, package.OutputFileName);
            var database = MsiDatabase.Create(msiPath);
            var componentAttributes = package.Platform == Platform.X64 ? Component64BitAttribute : 0;
            var productName = Path.GetFileNameWithoutExtension(package.OutputFileName);

            progress.SetMessage("Writing database tables...");
            var property = database.CreateTable("Property", new[] { "Property", "Value" }, "Property");
            property.AddRow("ProductCode", NewGuid());
            property.AddRow("ProductName", productName);
            property.AddRow("ProductVersion", "1.0.0");
            property.AddRow("Manufacturer", productName);
            property.AddRow("UpgradeCode", NewGuid());

            var directory = database.CreateTable("Directory", new[] { "Directory", "Directory_Parent", "DefaultDir" }, "Directory");
            directory.AddRow(TargetDir, null, "SourceDir");
            var component = database.CreateTable("Component", new[] { "Component", "ComponentId", "Directory_", "Attributes", "Condition", "KeyPath" }, "Component");
            var feature = database.CreateTable("Feature", new[] { "Feature", "Feature_Parent", "Title", "Description", "Display", "Level", "Directory_", "Attributes" }, "Feature");
            feature.AddRow(FeatureName, null, productName, null, 1, 1, TargetDir, 0);
            var featureComponents = database.CreateTable("FeatureComponents", new[] { "Feature_", "Component_" }, "Feature_", "Component_");
            var file = database.CreateTable("File", new[] { "File", "Component_", "FileName", "FileSize", "Version", "Language", "Attributes", "Sequence" }, "File");
            var registry = database.CreateTable("Registry", new[] { "Registry", "Root", "Key", "Name", "Value", "Component_" }, "Registry");
            var media = database.CreateTable("Media", new[] { "DiskId", "LastSequence", "DiskPrompt", "Cabinet", "VolumeLabel", "Source" }, "DiskId");

            var directoryIds = new Dictionary<string, string>();
            var fileIds = new List<string>();
            for (var i = 0; i < files.Count; i++)
            {
                var fileId = $"File{i + 1}";
                var componentId = $"Component{i + 1}";
                var segments = SplitPath(files[i].Entry.TargetPath);
                var directoryId = this.AddDirectories(directory, directoryIds, segments.Take(segments.Length - 1).ToArray());
                component.AddRow(componentId, NewGuid(), directoryId, componentAttributes, null, fileId);
                featureComponents.AddRow(FeatureName, componentId);
                file.AddRow(fileId, componentId, segments.Last(), files[i].Size, null, null, 0, i + 1);
                fileIds.Add(fileId);
            }

            var keys = package.Registries.GroupBy(r => r.Key, StringComparer.OrdinalIgnoreCase).ToList();
            var registryNumber = 0;
            for (var i = 0; i < keys.Count; i++)
            {
                var componentId = $"RegistryComponent{i + 1}";
                var hive = keys[i].Key.Split('\\')[0];
                if (!RegistryRoots.TryGetValue(hive, out var root))
                {
                    throw new InvalidOperationException($"Unsupported registry root {hive} of key {keys[i].Key}");
                }

                var keyPath = $"Registry{registryNumber + 1}";
                foreach (var value in keys[i])
                {
                    registry.AddRow($"Registry{++registryNumber}", root, value.Key.Substring(hive.Length).TrimStart('\\'), value.Name, ToRegistryTableValue(value), componentId);
                }

                component.AddRow(componentId, NewGuid(), TargetDir, componentAttributes | ComponentRegistryKeyPathAttribute, null, keyPath);
                featureComponents.AddRow(FeatureName, componentId);
            }

            this.AddCabinets(package, database, media, files, fileIds, progress);

            database.SummaryInfo["Template"] = (package.Platform == Platform.X64 ? "x64" : "Intel") + ";1033";
            database.SummaryInfo["RevisionNumber"] = NewGuid();
            database.SummaryInfo["PageCount"] = "200";
            // Compressed source files with long file names.
            database.SummaryInfo["WordCount"] = "2";

            progress.SetMessage($"Saving database {msiPath}...");
            database.Save();
        }

        /// <summary>
        /// The entries whose source file opens for reading, with its size. Those that don't are
        /// logged and handed to the settings' callback, whose answer decides whether the build
        /// goes on without them.
        /// </summary>
        private List<(FileSystemEntry Entry, long Size)> GetReadableFiles(IEnumerable<FileSystemEntry> entries, MsiBuildSettings settings)
        {
            var readable = new List<(FileSystemEntry Entry, long Size)>();
            var unreadable = new List<FileSystemEntry>();
            foreach (var entry in entries)
            {
                try
                {
                    using (var stream = File.OpenRead(entry.SourcePath))
                    {
                        readable.Add((entry, stream.Length));
                    }
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    Logger.Error($"Failed to read file {entry.SourcePath}: {e.Message}");
                    unreadable.Add(entry);
                }
            }

            if (unreadable.Any() && !settings.HandleFileImportErrorsCallback(unreadable))
            {
                throw new InvalidOperationException($"Build stopped: {unreadable.Count} source files could not be read");
            }

            return readable;
        }

        /// <summary>
        /// Adds a Directory row for each folder of the path not yet added and gives the id of the
        /// last. A leading drive ("C:") is the root that TARGETDIR stands for.
        /// </summary>
        private string AddDirectories(Table directory, IDictionary<string, string> directoryIds, string[] folders)
        {
            var parentId = TargetDir;
            var path = string.Empty;
            foreach (var folder in folders.SkipWhile(f => f.EndsWith(":")))
            {
                path += "\\" + folder;
                if (!directoryIds.TryGetValue(path, out var id))
                {
                    id = $"Directory{directoryIds.Count + 1}";
                    directoryIds[path] = id;
                    directory.AddRow(id, parentId, folder);
                }

                parentId = id;
            }

            return parentId;
        }

        /// <summary>
        /// Packs the files, in sequence order, into cabinets of at most CabSizeInBytes (a larger
        /// file gets a cabinet of its own), one Media row a cabinet.
        /// </summary>
        private void AddCabinets(MsiPackage package, MsiDatabase database, Table media, List<(FileSystemEntry Entry, long Size)> files, List<string> fileIds, ProgressCallback progress)
        {
            var cabinets = new List<List<int>> { new List<int>() };
            long cabinetSize = 0;
            for (var i = 0; i < files.Count; i++)
            {
                if (cabinets.Last().Any() && cabinetSize + files[i].Size > package.CabSizeInBytes)
                {
                    cabinets.Add(new List<int>());
                    cabinetSize = 0;
                }

                cabinets.Last().Add(i);
                cabinetSize += files[i].Size;
            }

            var inside = package.CabName.StartsWith("#");
            var cabName = package.CabName.TrimStart('#');
            for (var i = 0; i < cabinets.Count; i++)
            {
                var name = i == 0 ? cabName : $"{Path.GetFileNameWithoutExtension(cabName)}{i + 1}{Path.GetExtension(cabName)}";
                progress.SetMessage($"Compressing files into {name}...");
                var cabinetPath = inside ? Path.GetTempFileName() : Path.Combine(package.OutputDirectory, name);
                CabinetWriter.Create(cabinetPath, cabinets[i].Select(f => new KeyValuePair<string, string>(fileIds[f], files[f].Entry.SourcePath)), package.CompressionLevel);
                if (inside)
                {
                    database.SetStream(name, File.ReadAllBytes(cabinetPath));
                    File.Delete(cabinetPath);
                }

                media.AddRow(i + 1, cabinets[i].Any() ? cabinets[i].Last() + 1 : 0, null, (inside ? "#" : string.Empty) + name, null, null);
            }
        }

        /// <summary>
        /// The value in the Registry table's notation for its type: "#" and a number for a DWord,
        /// "#x" and hex digits for binary data, "#%" before an expandable string, and a string
        /// that starts with "#" escaped by another.
        /// </summary>
        private static string ToRegistryTableValue(Registry value)
        {
            // RegistryValueKind's members are plain constants on every platform.
#pragma warning disable CA1416
            switch (value.Type)
            {
                case RegistryValueKind.DWord:
                    return "#" + value.Value;
                case RegistryValueKind.Binary:
                    return "#x" + value.Value;
                case RegistryValueKind.ExpandString:
                    return "#%" + value.Value;
                default:
                    return value.Value != null && value.Value.StartsWith("#") ? "#" + value.Value : value.Value;
            }
#pragma warning restore CA1416
        }

        private static string[] SplitPath(string path)
        {
            return path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string NewGuid()
        {
            return Guid.NewGuid().ToString("B").ToUpperInvariant();
        }
    }
}
