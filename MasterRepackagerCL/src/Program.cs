/*
 * Builds every shared service once and registers it with DependencyManager before any command
 * runs. Commands are found by reflection: each concrete ICLCommand type in this assembly is
 * created through its parameterless constructor. The first command whose Commands list holds the
 * first argument is executed. Main returns 0 on success and 1 on an unknown command or any
 * exception.
 */
using System;
using System.IO;
using System.Linq;
using MasterPackager.CLBase;
using MasterPackager.Commons;
using MasterPackager.Licensing;
using MasterPackager.Logging;
using MasterPackager.Msi.Builder;
using MasterPackager.Suite.Telemetry;
using MasterPackager.Templates;
using MasterRepackager;
using MasterRepackager.Config;
using MasterRepackager.Exclusions;
using MasterRepackager.Services;
using MasterRepackager.Snapshots;

namespace MasterRepackagerCL
{
    /// <summary>
    /// The start of mrp: configures logging, registers what the commands find, then runs the
    /// command whose name is the first argument.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Logging is configured outside the try, so failures during registration can still be
            // logged.
            Logger.Configure(Path.Combine(AppContext.BaseDirectory, "log4net.config"));
            try
            {
                RegisterDependencies();

                var commands = typeof(Program).Assembly.GetTypes()
                    .Where(t => typeof(ICLCommand).IsAssignableFrom(t) && !t.IsAbstract)
                    .Select(t => (ICLCommand)Activator.CreateInstance(t))
                    .ToList();
                // With no arguments the name is empty, which usually matches no command and leads
                // to help being shown.
                var commandName = args.Length > 0 ? args[0] : string.Empty;
                var command = commands.FirstOrDefault(c => c.Commands.Contains(commandName));
                if (command == null)
                {
                    Logger.Error($"Unknown command: {commandName}");
                    new HelpCommand().Execute(args);
                    return 1;
                }

                command.Execute(args);
                return 0;
            }
            catch (UnsupportedCLArgException e)
            {
                // Argument errors are logged as their message alone, without a stack trace.
                Logger.Error(e.Message);
                return 1;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return 1;
            }
        }

        private static void RegisterDependencies()
        {
            DependencyManager.Register(new FileDiffCollector());
            DependencyManager.Register(new RegistryDiffCollector());
            // Each exclusion file is read once, here. A missing file makes startup fail before any
            // command runs.
            DependencyManager.Register(new FileSystemExclusionConfig(Path.Combine(AppContext.BaseDirectory, "FileSystemExclusions.txt")));
            DependencyManager.Register(new RegistryExclusionConfig(Path.Combine(AppContext.BaseDirectory, "RegistryExclusions.txt")));
            DependencyManager.Register(new MsiBuilder());
            DependencyManager.Register(new TelemetryProvider());
            var filesAndDirectories = new MrpFilesAndDirectories();
            DependencyManager.Register(filesAndDirectories);
            DependencyManager.Register(new LicenseManager(filesAndDirectories.AppDataLicensePath, filesAndDirectories.BaseLicenseFilePath));
            DependencyManager.Register(new TemplateManager(Path.Combine(AppContext.BaseDirectory, "TemplateSettings.json")));
            DependencyManager.Register(new TemplateService());
            // The same loaded settings instance is registered and also given to
            // SnapshotCapturingEngine. A missing or malformed MrpAppSettings.json throws here,
            // which Main logs before returning 1.
            var settings = MrpAppSettingsConfig.Load(Path.Combine(AppContext.BaseDirectory, "MrpAppSettings.json"));
            DependencyManager.Register(settings);
            DependencyManager.Register(new SnapshotCapturingEngine(settings));
        }
    }
}
