/*
 * Builds an MSI from the difference between two system snapshots. Execute sends a launch telemetry
 * event, loads both snapshots, and diffs their file systems and registries through the shared
 * collectors. It filters each diff with the configured exclusions and maps the surviving entries
 * into an MsiPackage whose build options come from command-line flags. MsiBuilder then produces
 * the package, reporting progress through a callback that logs each new message once. The helper
 * methods raise argument errors as UnsupportedCLArgException while the package is assembled, which
 * happens after both diffs are complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using MasterPackager.CLBase;
using MasterPackager.Commons;
using MasterPackager.Licensing;
using MasterPackager.Logging;
using MasterPackager.Msi.Builder;
using MasterPackager.Package;
using MasterPackager.Suite.Telemetry;
using MasterRepackager;
using MasterRepackager.Exclusions;
using MasterRepackager.Services;
using MasterRepackager.Snapshots;
using ProtoBuf;
using CompressionLevel = MasterPackager.Package.CompressionLevel;

namespace MasterRepackagerCL
{

    public class BuildMsiCommand : CLCommand
    {
        public override string[] Commands => new string[] { "build" };

        /// <summary>
        /// Keys are lower case and the dictionary uses the default case-sensitive comparer, so
        /// "Min" is rejected while "min" is accepted.
        /// </summary>
        private static readonly IDictionary<string, CompressionLevel> CompressionLevelMapping = new Dictionary<string, CompressionLevel>()
        {
            { "none", CompressionLevel.None },
            { "min", CompressionLevel.Min },
            { "normal", CompressionLevel.Normal },
            { "max", CompressionLevel.Max }
        };

        /// <summary>
        /// Supplies the default for -MsiPath by asking MrpFilesAndDirectories to generate a repack
        /// MSI path.
        /// </summary>
        private static readonly Func<string> MsiPathDefaultValueSupplier = () =>
        {
            return DependencyManager.Find<MrpFilesAndDirectories>().GenerateRepackMsiPath();
        };

        private static readonly CommandLineArg FirstSnapshotParam = new CommandLineArg("-FirstSnapshot");

        private static readonly CommandLineArg SecondSnapshotParam = new CommandLineArg("-SecondSnapshot");

        private static readonly CommandLineArg CompressionParam = new CommandLineArg("-Compression", () => "min");

        /// <summary>
        /// The default is 300, which GetCabSizeInBytes reads as megabytes.
        /// </summary>
        private static readonly CommandLineArg CabSizeParam = new CommandLineArg("-CabSize", () => "300");

        private static readonly CommandLineArg MsiPathParam = new CommandLineArg("-MsiPath", MsiPathDefaultValueSupplier);

        private static readonly CommandLineArg BuildInsideParam = new CommandLineArg("-inside");

        private static readonly CommandLineArg BuildOutsideParam = new CommandLineArg("-outside");

        private static readonly CommandLineArg X86Param = new CommandLineArg("-x86");

        private static readonly CommandLineArg X64Param = new CommandLineArg("-x64");

        public override void Execute(string[] args)
        {
            // The license may be null; every field copied from it uses null-conditional access, so
            // the event is still sent.
            License license = DependencyManager.Find<LicenseManager>().GetLicense();
            var version = Assembly.GetEntryAssembly().GetName().Version;
            var telemetry = new LaunchEvent()
            {
                App = "Master Repackager Command Line Build",
                Version = $"{version.Major}.{version.Minor}.{version.Build}",
                Company = license?.Company,
                LicenseEmail = license?.Email,
                LicenseEdition = license?.Edition.ToString(),
                LicenseType = license?.Type.ToString()
            };
            // Telemetry is sent before the argument check, so it goes out even when no arguments
            // are given.
            DependencyManager.Find<TelemetryProvider>().SendEvent(telemetry);

            if (args.IsEmpty())
            {
                throw new UnsupportedCLArgException("No input parameters were provided");
            }

            // The callback captures previousMessage and logs a message only when it differs from
            // the last one logged, so consecutive progress reports with the same text appear once
            // in the log.
            var previousMessage = string.Empty;
            var progressCallback = new ProgressCallback(c =>
            {
                if (!previousMessage.Equals(c.Message))
                {
                    Logger.Info(c.Message);
                    previousMessage = c.Message;
                }
            });

            var firstSnapshotPath = GetParamValue(args, FirstSnapshotParam);
            var secondSnapshotPath = GetParamValue(args, SecondSnapshotParam);
            var firstSnapshot = this.OpenSnapshot(firstSnapshotPath);
            var secondSnapshot = this.OpenSnapshot(secondSnapshotPath);

            progressCallback.SetMessage("Finding file system differences...");
            // File-system diff comes first, then exclusion filtering; only IncludedPaths become
            // package entries, each with its source and target path.
            var fileDifferences = DependencyManager.Find<FileDiffCollector>()
                .GetDiff(firstSnapshot, secondSnapshot);
            progressCallback.SetMessage("Excluding files...");
            var fileSystemExclusions = DependencyManager.Find<FileSystemExclusionConfig>();
            var included = new CapturedFileTreeBuilder().Build(fileDifferences, fileSystemExclusions);
            var fileSystemEntries = included.IncludedPaths.Select(
                fs => new FileSystemEntry { SourcePath = fs.SourcePath, TargetPath = fs.TargetPath }).ToList();

            progressCallback.SetMessage("Finding registry differences...");
            // Registry handling mirrors the file path: diff, filter by RegistryExclusionConfig,
            // then copy the key, name, type and value of each included registry.
            var registryDifferences = DependencyManager.Find<RegistryDiffCollector>()
                .GetDiff(firstSnapshot, secondSnapshot);
            progressCallback.SetMessage("Excluding registries...");
            var registryExclusions = DependencyManager.Find<RegistryExclusionConfig>();
            var capturedRegistries = new CapturedRegistryTreeBuilder().Build(registryDifferences, registryExclusions);
            var registries = capturedRegistries.IncludedRegistries.Select(reg => new Registry
            { Key = reg.Key, Name = reg.Name, Type = reg.Type, Value = reg.Value }).ToList();

            // The output directory and file name are both split from the -MsiPath value, which is
            // read once for each.
            var msi = new MsiPackage
            {
                CompressionLevel = this.GetCompressionLevel(GetParamValue(args, CompressionParam)),
                OutputDirectory = Path.GetDirectoryName(GetParamValue(args, MsiPathParam)),
                OutputFileName = Path.GetFileName(GetParamValue(args, MsiPathParam)),
                CabName = this.GetCabName(args),
                CabSizeInBytes = this.GetCabSizeInBytes(args),
                Platform = this.GetPlatform(args),
                FileSystemEntries = fileSystemEntries,
                Registries = registries
            };

            // The import-error callback returns true for every set of errors it receives.
            var builderSettings = new MsiBuildSettings()
            {
                ProgressCallback = progressCallback,
                HandleFileImportErrorsCallback = errors => true
            };
            DependencyManager.Find<MsiBuilder>().Build(msi, builderSettings);

            Logger.Info("Build completed successfully");
        }

        private Snapshot OpenSnapshot(string path)
        {
            Logger.Info($"Opening snapshot: {path}");

            // Snapshots are read as raw protobuf first. On a ProtoException the file is reopened
            // as a zip archive and its first entry is deserialized. Other exceptions from the
            // first attempt, such as a missing file, are not caught here and pass to the caller.
            try
            {
                using (var file = File.OpenRead(path))
                {
                    return Serializer.Deserialize<Snapshot>(file);
                }
            }
            catch (ProtoException)
            {
                try
                {
                    using (var file = File.OpenRead(path))
                    using (var zip = new ZipArchive(file, ZipArchiveMode.Read))
                    using (var stream = zip.Entries[0].Open())
                    {
                        return Serializer.Deserialize<Snapshot>(stream);
                    }
                }
                catch (Exception)
                {
                    // Any failure in the zip path, including an archive with no entries, becomes
                    // this argument error.
                    throw new UnsupportedCLArgException("Failed to open snapshot.");
                }

            }
        }

        private CompressionLevel GetCompressionLevel(string compressionLevel)
        {
            if (CompressionLevelMapping.TryGetValue(compressionLevel, out var level))
            {
                return level;
            }

            throw new UnsupportedCLArgException("Unsupported compression level specified. Allowed values are none, min, normal, max.");
        }

        private string GetCabName(string[] args)
        {
            // -inside is checked first, so it wins when both flags are given. A leading # in a
            // cabinet name is the Windows Installer convention for a cabinet stored inside the
            // MSI; without it the cabinet is a separate file.
            if (ContainsParam(args, BuildInsideParam))
            {
                return "#Disk.cab";
            }

            if (ContainsParam(args, BuildOutsideParam))
            {
                return "Disk.cab";
            }

            throw new UnsupportedCLArgException("Build method argument must be specified. Supported values are -inside or -outside.");
        }

        private long GetCabSizeInBytes(string[] args)
        {
            var cabSize = GetParamValue(args, CabSizeParam);
            if (!cabSize.IsNumeric())
            {
                throw new UnsupportedCLArgException("CabSize must be provided as numeric text in MB, for example, -CabSize 300.");
            }

            // Converts megabytes to bytes: the default 300 gives 300 * 1024 * 1024 = 314,572,800.
            return cabSize.ToLong() * 1024 * 1024;
        }

        private Platform GetPlatform(string[] args)
        {
            // -x86 is checked first and wins if both platform flags are present.
            if (ContainsParam(args, X86Param))
            {
                return Platform.X86;
            }

            if (ContainsParam(args, X64Param))
            {
                return Platform.X64;
            }

            throw new UnsupportedCLArgException("Platform argument must be specified. Supported values are -x86 or -x64.");
        }
    }
}
