/*
 * Replaces the settings JSON beside the test assembly with just SnapshotDir, FoldersToCapture and
 * RegistryFile. Dispose writes the saved text back unchanged. Any other keys are absent while an
 * instance is alive, and concurrent instances would overwrite each other's file.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Backend.Tests.Capture
{
    /// <summary>
    /// Points mrp's shipped settings file at a test's own folders until disposed.
    /// </summary>
    public sealed class MrpSettings : IDisposable
    {
        private static readonly string SettingsPath = Path.Combine(AppContext.BaseDirectory, "MrpAppSettings.json");

        private readonly string original;

        public MrpSettings(string snapshotDir, string folderToCapture, string registryFile)
        {
            original = File.ReadAllText(SettingsPath);
            File.WriteAllText(SettingsPath, JsonSerializer.Serialize(new
            {
                SnapshotDir = snapshotDir,
                FoldersToCapture = new[] { folderToCapture },
                RegistryFile = registryFile
            }));
        }

        public void Dispose()
        {
            File.WriteAllText(SettingsPath, original);
        }
    }
}
