/*
 * Walks every configured folder depth-first with an explicit stack and records each file's path,
 * size and UTC last write time. It then reads every value from the registry file that the settings
 * name and serializes the whole Snapshot with protobuf into one zip entry named Snapshot. These
 * are the fields that FileDiffCollector and RegistryDiffCollector later compare. Progress goes to
 * the callback at each stage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using MasterPackager.Commons;
using MasterRepackager.Config;
using ProtoBuf;
using WindowsRegistry;

namespace MasterRepackager.Snapshots
{
    /// <summary>
    /// Records the files of the folders to capture and the registry's values, and writes them as
    /// a zip whose one entry holds the protobuf snapshot.
    /// </summary>
    public class SnapshotCapturingEngine
    {
        /// <summary>
        /// The counter is checked only after a file is added, so messages appear at files 50000,
        /// 100000 and so on, and skipped files never trigger one.
        /// </summary>
        private const int FilesPerProgressMessage = 50000;

        /// <summary>
        /// Skipping reparse points keeps junctions and symbolic links from being walked, which
        /// avoids loops and counting files twice.
        /// </summary>
        private static readonly EnumerationOptions SkipLinks = new EnumerationOptions
        {
            IgnoreInaccessible = true,
            AttributesToSkip = FileAttributes.ReparsePoint
        };

        private readonly MrpAppSettingsConfig settings;

        public SnapshotCapturingEngine(MrpAppSettingsConfig settings)
        {
            this.settings = settings;
        }

        public void Capture(string path, ProgressCallback progressCallback)
        {
            var snapshot = new Snapshot();
            foreach (var folder in settings.FoldersToCapture)
            {
                var root = folder.ExpandEnvVars();
                progressCallback.SetMessage($"Capturing files in {root}...");
                // A stack rather than recursion keeps deep trees from exhausting the call stack.
                // The recorded files come out in walk order, not sorted.
                var folders = new Stack<DirectoryInfo>();
                folders.Push(new DirectoryInfo(root));
                while (folders.Count > 0)
                {
                    // Links are neither followed nor recorded, and a folder that can't be read is
                    // passed over.
                    FileSystemInfo[] entries;
                    try
                    {
                        entries = folders.Pop().GetFileSystemInfos("*", SkipLinks);
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        continue;
                    }

                    foreach (var entry in entries)
                    {
                        if (entry is DirectoryInfo directory)
                        {
                            folders.Push(directory);
                            continue;
                        }

                        // A file gone since its folder was read is passed over too.
                        var file = (FileInfo)entry;
                        try
                        {
                            // Reading Length throws if the file has vanished. UTC keeps the
                            // compared times free of time zone and daylight saving shifts.
                            snapshot.Files.Add(new CapturedFile { Path = file.FullName, Size = file.Length, LastWriteTime = file.LastWriteTimeUtc });
                        }
                        catch (IOException)
                        {
                            continue;
                        }

                        if (snapshot.Files.Count % FilesPerProgressMessage == 0)
                        {
                            progressCallback.SetMessage($"Captured {snapshot.Files.Count} files...");
                        }
                    }
                }
            }

            progressCallback.SetMessage($"Captured {snapshot.Files.Count} files. Capturing registry...");
            // Path.Combine returns the second path as it is when that path is rooted.
            var registryFile = Path.Combine(AppContext.BaseDirectory, settings.RegistryFile.ExpandEnvVars());
            foreach (var value in new RegistryReader(registryFile).ReadValues())
            {
                snapshot.RegistryValues.Add(new CapturedRegistryValue { Key = value.Key, Name = value.Name, Type = value.Kind, Value = value.Value });
            }

            progressCallback.SetMessage($"Captured {snapshot.RegistryValues.Count} registry values. Writing snapshot...");
            // GetFullPath turns a bare file name into a path with a real folder. Without it,
            // GetDirectoryName would return an empty string and CreateDirectory would throw.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            // The usings dispose in reverse order: entry, then archive (which writes the zip
            // directory), then file. The zip is complete only after the block ends.
            using (var file = File.Create(path))
            using (var zip = new ZipArchive(file, ZipArchiveMode.Create))
            using (var entry = zip.CreateEntry("Snapshot").Open())
            {
                Serializer.Serialize(entry, snapshot);
            }
        }
    }
}
