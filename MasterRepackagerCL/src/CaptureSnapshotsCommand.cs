/*
 * Captures a system snapshot to disk. Execute resolves the target path, then hands it to
 * SnapshotCapturingEngine with a callback that logs every progress message. The path comes from
 * the second argument or, when that is absent, from the configured snapshot directory plus a
 * timestamped name.
 */
using System;
using System.IO;
using MasterPackager.CLBase;
using MasterPackager.Commons;
using MasterPackager.Logging;
using MasterRepackager.Config;
using MasterRepackager.Snapshots;

namespace MasterRepackagerCL
{
    public class CaptureSnapshotsCommand : CLCommand
    {
        /// <summary>
        /// Formatted with DateTime.Now as day, month and two-digit year, then the hour without
        /// padding, minutes and seconds, so 9:05:03 becomes 90503.
        /// </summary>
        private const string DefaultSnapshotName = "Snapshot_{0:ddMMyy_Hmmss}.mrps";

        public override string[] Commands => new string[] { "capture" };

        public override void Execute(string[] args)
        {
            var snapshotPath = this.ExtractPath(args);

            var progressCallback = new ProgressCallback(c =>
            {
                Logger.Info(c.Message);
            });
            Logger.Info($"Starting to capture snapshot at: {snapshotPath}");
            DependencyManager.Find<SnapshotCapturingEngine>().Capture(snapshotPath, progressCallback);
            Logger.Info("Snapshot capturing completed successfuly");
        }

        private string ExtractPath(string[] args)
        {
            if (args.Length > 1)
            {
                // user provided the path
                var argPath = args[1];
                var argFolder = Path.GetDirectoryName(argPath);
                // Only the parent folder is created; a bare file name has no folder part and is
                // returned as given.
                if (!string.IsNullOrEmpty(argFolder) && !Directory.Exists(argFolder))
                {
                    Directory.CreateDirectory(argFolder);
                }
                return argPath;
            }

            var settings = DependencyManager.Find<MrpAppSettingsConfig>();
            return Path.Combine(settings.SnapshotDir.ExpandEnvVars(), string.Format(DefaultSnapshotName, DateTime.Now));
        }
    }
}
