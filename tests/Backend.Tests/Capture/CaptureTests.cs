/*
 * Runs mrp's capture with the settings file pointed at a temp folder and a .reg file, then reads
 * the snapshot back. The first test checks which files are taken and how .reg values are parsed.
 * It also checks that the snapshot is a zip whose first entry holds a protobuf Snapshot. The
 * second test checks the default file name. Each test gets its own root folder, which Dispose
 * removes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MasterRepackager.Snapshots;
using Microsoft.Win32;
using ProtoBuf;
using Xunit;

namespace Backend.Tests.Capture
{
    [Collection("mrp")]
    public class CaptureTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid().ToString("N"));

        private readonly string captured;

        private readonly string registryFile;

        public CaptureTests()
        {
            captured = Directory.CreateDirectory(Path.Combine(root, "captured")).FullName;
            registryFile = Path.Combine(root, "registry.reg");
            // The registry file starts empty; the second test captures it as it is.
            File.WriteAllText(registryFile, "");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void CaptureWritesFilesAndRegistryValuesIntoNewNestedFolder()
        {
            File.WriteAllText(Path.Combine(captured, "a.txt"), "hello");
            Directory.CreateDirectory(Path.Combine(captured, "sub"));
            File.WriteAllBytes(Path.Combine(captured, "sub", "b.bin"), new byte[] { 1, 2, 3 });
            var outside = Directory.CreateDirectory(Path.Combine(root, "outside")).FullName;
            File.WriteAllText(Path.Combine(outside, "c.txt"), "not captured");
            // The link points outside the captured folder. The expected file list below shows that
            // capture does not follow it, so c.txt is absent.
            Directory.CreateSymbolicLink(Path.Combine(captured, "link"), outside);
            // This covers the default value (@), escaped backslashes and quotes, a DWORD in hex,
            // and a binary value with an upper-case digit that continues on a second line.
            File.WriteAllLines(registryFile, new[]
            {
                "Windows Registry Editor Version 5.00",
                "",
                @"[HKEY_LOCAL_MACHINE\SOFTWARE\Test]",
                "@=\"default\"",
                @"""Path""=""C:\\Program Files\\""",
                @"""Quoted""=""say \""hi\""""",
                "\"Count\"=dword:0000000a",
                "\"Data\"=hex:0a,0B,\\",
                "  ff"
            });
            // Neither "new" nor "nested" exists yet, so capture has to create them.
            var snapshotPath = Path.Combine(root, "new", "nested", "one.mrps");

            int exitCode;
            using (new MrpSettings(Path.Combine(root, "snapshots"), captured, registryFile))
            {
                exitCode = Mrp.Run("capture", snapshotPath).ExitCode;
            }

            Assert.Equal(0, exitCode);
            // build reads a raw snapshot first and falls back to the zip's first entry on a ProtoException.
            using (var raw = File.OpenRead(snapshotPath))
            {
                // Reading the file as a bare protobuf Snapshot fails, which shows the snapshot is
                // wrapped.
                Assert.Throws<ProtoException>(() => Serializer.Deserialize<Snapshot>(raw));
            }

            Snapshot snapshot;
            using (var zip = ZipFile.OpenRead(snapshotPath))
            using (var stream = zip.Entries[0].Open())
            {
                snapshot = Serializer.Deserialize<Snapshot>(stream);
            }

            // Only a.txt and sub/b.bin appear; the symbolic link's target is not captured.
            Assert.Equal(
                new[] { Path.Combine(captured, "a.txt"), Path.Combine(captured, "sub", "b.bin") },
                snapshot.Files.Select(f => f.Path).OrderBy(p => p));
            var a = snapshot.Files.Single(f => f.Path.EndsWith("a.txt"));
            // "hello" is 5 bytes.
            Assert.Equal(5, a.Size);
            // Times are compared as UTC ticks.
            Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(captured, "a.txt")).Ticks, a.LastWriteTime.Ticks);
            // Values keep their order from the file. The default value gets an empty name and
            // escapes are undone. dword:0000000a becomes "10" in decimal. The hex bytes join
            // across the continuation line into lower-case "0a0bff".
            Assert.Equal(
                new[]
                {
                    ("", RegistryValueKind.String, "default"),
                    ("Path", RegistryValueKind.String, @"C:\Program Files\"),
                    ("Quoted", RegistryValueKind.String, "say \"hi\""),
                    ("Count", RegistryValueKind.DWord, "10"),
                    ("Data", RegistryValueKind.Binary, "0a0bff")
                },
                snapshot.RegistryValues.Select(r => (r.Name, r.Type, r.Value)));
            // Snapshot keys keep the full hive name, whereas the MSI Registry table splits it into
            // Root and Key.
            Assert.All(snapshot.RegistryValues, r => Assert.Equal(@"HKEY_LOCAL_MACHINE\SOFTWARE\Test", r.Key));
        }

        [Fact]
        public void CaptureWithoutPathWritesTimestampedSnapshotInSnapshotDir()
        {
            var snapshotDir = Path.Combine(root, "snapshots");
            Directory.CreateDirectory(snapshotDir);

            int exitCode;
            using (new MrpSettings(snapshotDir, captured, registryFile))
            {
                exitCode = Mrp.Run("capture").ExitCode;
            }

            Assert.Equal(0, exitCode);
            // Only the pattern is checked: "Snapshot_", six digits, an underscore, five or six
            // digits, then ".mrps". Single() also confirms that capture wrote exactly one file.
            Assert.Matches(@"^Snapshot_\d{6}_\d{5,6}\.mrps$", Path.GetFileName(Directory.GetFiles(snapshotDir).Single()));
        }
    }
}
