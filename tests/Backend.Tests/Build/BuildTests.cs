/*
 * Each test captures a folder under the user's home and a .reg file, changes them, captures again,
 * and runs mrp's build on the two snapshots. It then opens the resulting MSI and checks its tables
 * and cabinets. The constructor creates the folder and the registry file, and points
 * XDG_CONFIG_HOME at a fresh temp folder. Dispose restores the variable and deletes both folders.
 * One test also calls MsiBuilder directly to check how the import-error callback stops a build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MasterPackager.Commons;
using MasterPackager.Database;
using MasterPackager.Msi.Builder;
using MasterPackager.Package;
using MasterRepackager.Snapshots;
using ProtoBuf;
using Xunit;

namespace Backend.Tests.Build
{
    /// <summary>
    /// Builds from two snapshots captured around changes to a folder and to the registry stand-in's
    /// file. The folder lies in the user's home, as the shipped exclusions leave the temp folder
    /// out; the user's application-data folder (XDG_CONFIG_HOME) points at a temp folder.
    /// </summary>
    [Collection("mrp")]
    public class BuildTests : IDisposable
    {
        /// <summary>
        /// The file starts with one value under HKLM\SOFTWARE\App. That value is the same in both
        /// snapshots, so the Registry table should not contain it.
        /// </summary>
        private const string RegistryHeader = "Windows Registry Editor Version 5.00\r\n\r\n[HKEY_LOCAL_MACHINE\\SOFTWARE\\App]\r\n\"Kept\"=\"same\"\r\n";

        /// <summary>
        /// A fresh GUID gives each test its own folder, because xUnit creates a new class instance
        /// for every test.
        /// </summary>
        private readonly string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "mrp-build-" + Guid.NewGuid().ToString("N"));

        private readonly string app;

        private readonly string registryFile;

        /// <summary>
        /// Builds without -MsiPath write under this folder, as the cabinet-size test relies on.
        /// </summary>
        private readonly string configHome = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// This may be null; setting the variable back to null in Dispose removes it again.
        /// </summary>
        private readonly string originalConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public BuildTests()
        {
            // Both text files exist before the first capture, so only changed.txt differs in the
            // second snapshot.
            app = Directory.CreateDirectory(Path.Combine(root, "app")).FullName;
            registryFile = Path.Combine(root, "registry.reg");
            File.WriteAllText(registryFile, RegistryHeader);
            File.WriteAllText(Path.Combine(app, "unchanged.txt"), "unchanged");
            File.WriteAllText(Path.Combine(app, "changed.txt"), "before");
            // This is set last, so a failure in the file setup above leaves the process
            // environment untouched.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", originalConfigHome);
            // The recursive delete also removes the snapshots and output folders under root.
            Directory.Delete(root, true);
            Directory.Delete(configHome, true);
        }

        /// <summary>
        /// The two cases cover a cabinet beside the MSI ("-outside", x64) and a cabinet embedded in
        /// it ("-inside", x86). The expected Template summary value depends on the platform:
        /// "x64;1033" versus "Intel;1033".
        /// </summary>
        [Theory]
        [InlineData("-outside", "-x64", "x64;1033")]
        [InlineData("-inside", "-x86", "Intel;1033")]
        public void BuildPackagesNewAndChangedFilesAndRegistryValues(string buildMethod, string platform, string template)
        {
            var (first, second) = CaptureAround(() =>
            {
                Directory.CreateDirectory(Path.Combine(app, "bin"));
                File.WriteAllText(Path.Combine(app, "bin", "new.dll"), "new file");
                File.WriteAllText(Path.Combine(app, "changed.txt"), "after the change");
                File.WriteAllText(Path.Combine(app, "install.log"), "left out by *.log");
                // Three new values are added: a DWORD of 10, a string starting with '#', and two
                // bytes of binary. "Kept" does not change.
                File.AppendAllText(registryFile, "\"Count\"=dword:0000000a\r\n\"Name\"=\"#hash\"\r\n\"Data\"=hex:0a,0b\r\n");
            });
            var msiPath = Path.Combine(root, "out", "app.msi");
            // Another reader holds the first snapshot open; the build only reads it.
            using var reader = File.OpenRead(first);

            var (exitCode, output) = Mrp.Run("build", "-FirstSnapshot", first, "-SecondSnapshot", second, buildMethod, platform, "-MsiPath", msiPath);

            Assert.Equal(0, exitCode);
            Assert.Contains("INFO  Build completed successfully", output);
            var database = MsiDatabase.Open(msiPath);
            Assert.Equal(template, database.SummaryInfo["Template"]);
            // The test expects exactly these five properties, in this order.
            Assert.Equal(
                new[] { "ProductCode", "ProductName", "ProductVersion", "Manufacturer", "UpgradeCode" },
                database.FindTable("Property").Rows.Select(r => r["Property"].ValueAsString()));
            // "app" is the name of the captured folder.
            Assert.Equal("app", database.FindTable("Property").FindRows().Where("Property", "ProductName").GetSingleResult()["Value"].ValueAsString());
            var files = database.FindTable("File").Rows.ToDictionary(r => r["FileName"].ValueAsString(), r => r["File"].ValueAsString());
            // unchanged.txt is identical in both snapshots and install.log matches *.log, so only
            // the new file and the changed file are packaged.
            Assert.Equal(new[] { "changed.txt", "new.dll" }, files.Keys.OrderBy(n => n));
            // The Windows Installer Registry table writes a DWORD as '#' plus its decimal value,
            // so 0x0a becomes "#10". Binary is written as "#x" plus hex digits. A string that
            // starts with '#' gets the '#' doubled, so "#hash" is stored as "##hash".
            Assert.Equal(
                new[] { ("Count", "#10"), ("Data", "#x0a0b"), ("Name", "##hash") },
                database.FindTable("Registry").Rows
                    .Select(r => (r["Name"].ValueAsString(), r["Value"].ValueAsString()))
                    .OrderBy(r => r.Item1));
            // Root 2 means HKEY_LOCAL_MACHINE in the Registry table, and the key is stored without
            // the hive.
            Assert.All(database.FindTable("Registry").Rows, r => Assert.Equal(@"2 SOFTWARE\App", r["Root"].ValueAsString() + " " + r["Key"].ValueAsString()));
            var media = database.FindTable("Media").Rows.Single();
            // The two files are sequenced 1 and 2, so the single cabinet's LastSequence is 2.
            Assert.Equal("2", media["LastSequence"].ValueAsString());
            var inside = buildMethod == "-inside";
            // A leading '#' in the Cabinet column marks a cabinet stored as a stream inside the
            // MSI. Without it, the cabinet is a file beside the package.
            Assert.Equal(inside ? "#Disk.cab" : "Disk.cab", media["Cabinet"].ValueAsString());
            Assert.Equal(!inside, File.Exists(Path.Combine(root, "out", "Disk.cab")));
            // Cabinet entries are named by the File table's key, so each file name is looked up
            // through files to get its entry.
            var cabinet = Cabinet(database, "Disk.cab");
            Assert.Equal("after the change", cabinet[files["changed.txt"]]);
            Assert.Equal("new file", cabinet[files["new.dll"]]);
            Assert.Equal(2, cabinet.Count);
        }

        [Fact]
        public void BuildWithoutMsiPathSplitsFilesOverCabinetsOfCabSize()
        {
            // The two files are 700 KB each, 1400 KB together, which is more than the 1 MB (1024
            // KB) cabinet size passed below.
            var (first, second) = CaptureAround(() =>
            {
                File.WriteAllBytes(Path.Combine(app, "one.bin"), new byte[700 * 1024]);
                File.WriteAllBytes(Path.Combine(app, "two.bin"), new byte[700 * 1024]);
            });

            // Without -MsiPath, the package goes to MasterPackager/Repacks under the
            // application-data folder, which here is configHome.
            var (exitCode, _) = Mrp.Run("build", "-FirstSnapshot", first, "-SecondSnapshot", second, "-outside", "-x64", "-CabSize", "1");

            Assert.Equal(0, exitCode);
            var msiPath = Directory.GetFiles(Path.Combine(configHome, "MasterPackager", "Repacks"), "Repack_*.msi").Single();
            var database = MsiDatabase.Open(msiPath);
            // The expected split: the first 700 KB file fits in Disk.cab. Adding the second would
            // make 1400 KB, over 1024 KB, so it goes into Disk2.cab. The last sequences are
            // therefore 1 and 2.
            Assert.Equal(
                new[] { ("Disk.cab", "1"), ("Disk2.cab", "2") },
                database.FindTable("Media").Rows.Select(r => (r["Cabinet"].ValueAsString(), r["LastSequence"].ValueAsString())));
            Assert.Single(Cabinet(database, "Disk.cab"));
            Assert.Single(Cabinet(database, "Disk2.cab"));
        }

        [Fact]
        public void UnreadableSourceFileIsLeftOutWhenTheCallbackSaysGoOnAndStopsTheBuildOtherwise()
        {
            // gone.txt is in the second snapshot but is deleted before the build, so reading it
            // fails.
            var gone = Path.Combine(app, "gone.txt");
            var (first, second) = CaptureAround(() =>
            {
                File.WriteAllText(gone, "deleted before the build");
                File.WriteAllText(Path.Combine(app, "kept.txt"), "kept");
            });
            File.Delete(gone);
            var msiPath = Path.Combine(root, "out", "app.msi");

            var (exitCode, output) = Mrp.Run("build", "-FirstSnapshot", first, "-SecondSnapshot", second, "-outside", "-x64", "-MsiPath", msiPath);

            // The command-line build keeps going: it logs the read error, exits 0 and packages
            // only kept.txt.
            Assert.Equal(0, exitCode);
            Assert.Contains($"ERROR Failed to read file {gone}", output);
            Assert.Equal("kept.txt", MsiDatabase.Open(msiPath).FindTable("File").Rows.Single()["FileName"].ValueAsString());

            // The callback sets this. If the builder never called it, it would stay null and the
            // assertion below would fail with a null reference.
            IList<FileSystemEntry> handed = null;
            var stoppedPath = Path.Combine(root, "stopped", "app.msi");
            // A package made by hand that holds only the unreadable file. It is written to its own
            // folder so the test can check that no MSI appears there.
            var package = new MsiPackage
            {
                OutputDirectory = Path.GetDirectoryName(stoppedPath),
                OutputFileName = "app.msi",
                CabName = "Disk.cab",
                CabSizeInBytes = 1024,
                FileSystemEntries = new List<FileSystemEntry> { new FileSystemEntry { SourcePath = gone, TargetPath = gone } }
            };
            var settings = new MsiBuildSettings
            {
                ProgressCallback = new ProgressCallback(null),
                HandleFileImportErrorsCallback = errors =>
                {
                    handed = errors;
                    return false;
                }
            };

            // The builder throws after passing the failed entries to the callback, and before
            // writing the MSI.
            Assert.Throws<InvalidOperationException>(() => new MsiBuilder().Build(package, settings));
            Assert.Equal(gone, handed.Single().SourcePath);
            Assert.False(File.Exists(stoppedPath));
        }

        /// <summary>
        /// Each case breaks one argument: an unsupported compression level, a missing build method,
        /// a missing platform, a non-numeric CabSize, or a second snapshot that is plain text.
        /// </summary>
        [Theory]
        [InlineData("-Compression Min -outside -x64", "Unsupported compression level specified.")]
        [InlineData("-x64", "Build method argument must be specified.")]
        [InlineData("-inside", "Platform argument must be specified.")]
        [InlineData("-outside -x64 -CabSize big", "CabSize must be provided as numeric text in MB")]
        [InlineData("-outside -x64 -SecondSnapshot NOSNAPSHOT", "Failed to open snapshot.")]
        public void BuildRejectsBadArguments(string args, string error)
        {
            // This is a raw protobuf Snapshot with no files or registry values. It serves as both
            // snapshots unless a case supplies its own.
            var snapshot = this.WriteEmptySnapshot();
            var noSnapshot = Path.Combine(root, "notasnapshot.txt");
            File.WriteAllText(noSnapshot, "this is no snapshot");
            var msiPath = Path.Combine(root, "app.msi");
            // Only the last case passes -SecondSnapshot itself; every other case gets the empty
            // snapshot.
            if (!args.Contains("-SecondSnapshot"))
            {
                args += " -SecondSnapshot " + snapshot;
            }

            // NOSNAPSHOT is replaced with the text file's path before the whole command line is
            // split on single spaces.
            var (exitCode, output) = Mrp.Run($"build -FirstSnapshot {snapshot} {args.Replace("NOSNAPSHOT", noSnapshot)} -MsiPath {msiPath}".Split(' '));

            // Every rejection exits with 1, logs the ERROR line and leaves no MSI behind.
            Assert.Equal(1, exitCode);
            Assert.Contains("ERROR " + error, output);
            Assert.False(File.Exists(msiPath));
        }

        [Fact]
        public void BuildGoesOnWhenTelemetryCannotBeSent()
        {
            // Building from two identical empty snapshots still produces a package.
            var snapshot = this.WriteEmptySnapshot();
            // The application-data folder is a file, so the telemetry stand-in can't write.
            File.WriteAllText(Path.Combine(configHome, "MasterPackager"), "");
            var msiPath = Path.Combine(root, "app.msi");

            var (exitCode, output) = Mrp.Run("build", "-FirstSnapshot", snapshot, "-SecondSnapshot", snapshot, "-outside", "-x64", "-MsiPath", msiPath);

            // A telemetry failure is logged as an error but does not change the exit code or
            // prevent the MSI from being written.
            Assert.Equal(0, exitCode);
            Assert.Contains("ERROR Failed to send telemetry", output);
            Assert.True(File.Exists(msiPath));
        }

        /// <summary>
        /// The snapshot is written without the zip wrapper that capture adds; build reads this raw
        /// form first. The name is fixed, so each call overwrites the previous file.
        /// </summary>
        private string WriteEmptySnapshot()
        {
            var snapshot = Path.Combine(root, "empty.mrps");
            using (var file = File.Create(snapshot))
            {
                Serializer.Serialize(file, new Snapshot());
            }

            return snapshot;
        }

        private (string First, string Second) CaptureAround(Action change)
        {
            // Snapshots are written to root/snapshots as first.mrps and second.mrps, with the
            // settings file pointed at app and the registry file.
            return Mrp.CaptureAround(Path.Combine(root, "snapshots"), app, registryFile, change);
        }

        /// <summary>
        /// The cabinet's files by name, from the stream of that name or else the file beside the database.
        /// </summary>
        private static Dictionary<string, string> Cabinet(MsiDatabase database, string name)
        {
            // GetStream returns null when no stream has this name, which is the -outside case. The
            // cabinet is then read from the database's folder.
            var data = database.GetStream(name) ?? File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(database.Path), name));
            using (var zip = new ZipArchive(new MemoryStream(data)))
            {
                // Each entry is keyed by its name and read as text. Two entries with the same name
                // would make ToDictionary throw.
                return zip.Entries.ToDictionary(e => e.Name, e => new StreamReader(e.Open()).ReadToEnd());
            }
        }
    }
}
