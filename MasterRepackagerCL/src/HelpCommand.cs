/*
 * Prints usage text for the command-line tool. It lists the commands, then gives the description,
 * arguments and an example for each of capture, build, applyTemplate and activate. Execute takes
 * no input from args and writes every line at info level through a dedicated named log4net logger,
 * so where the text appears depends on that logger's configuration.
 */
using log4net;
using MasterPackager.CLBase;
using MasterPackager.Logging;

namespace MasterRepackagerCL
{

    public class HelpCommand : ICLCommand
    {
        /// <summary>
        /// Obtained by name, so log4net configuration can give this logger its own appenders and
        /// layout.
        /// </summary>
        private static readonly ILog HelpLogger = Logger.GetLogger("HelpCommandLogger");

        /// <summary>
        /// The empty string is among the names, so an empty command name selects help alongside the
        /// usual help switches.
        /// </summary>
        public string[] Commands => new[] { string.Empty, "/?", "-?", "/h", "-h", "--help", "help" };

        public void Execute(string[] args)
        {
            // Empty messages act as blank lines that separate the sections.
            HelpLogger.Info(string.Empty);
            HelpLogger.Info("Usage:");
            HelpLogger.Info("   mrp [command] [args...]");
            HelpLogger.Info(string.Empty);
            HelpLogger.Info("Available commands:");
            HelpLogger.Info("   capture");
            HelpLogger.Info("   build");
            HelpLogger.Info("   applyTemplate");
            HelpLogger.Info("   activate");
            HelpLogger.Info(string.Empty);
            // The capture section describes the optional path that CaptureSnapshotsCommand reads
            // from position one.
            HelpLogger.Info("\"capture\" command:");
            HelpLogger.Info("   Description:");
            HelpLogger.Info("       Creates a snapshot of the system.");
            HelpLogger.Info("   Usage:");
            HelpLogger.Info("       mrp capture [path]");
            HelpLogger.Info("   Args:");
            HelpLogger.Info("       [path] - path on disk where to save captured snapshot. Default path will be used if not arg is not provided. Default path: \"C:\\MRP\\Snapshots\\Snapshot_timestamp.mrps\"");
            HelpLogger.Info("   Example:");
            HelpLogger.Info("       mrp capture \"C:\\MRP\\Snapshots\\MyCustomSnapshot.mrps\"");
            HelpLogger.Info(string.Empty);
            // In the build section, both snapshot paths plus one cabinet-location flag and one
            // platform flag are required by the build command, which throws otherwise.
            HelpLogger.Info("\"build\" command:");
            HelpLogger.Info("   Description:");
            HelpLogger.Info("       Creates an MSI file from snapshots.");
            HelpLogger.Info("   Usage:");
            HelpLogger.Info("       mrp build -FirstSnapshot [firstSnapshotPath] -SecondSnapshot [SecondSnapshotPath] [args...]");
            HelpLogger.Info("   Args:");
            HelpLogger.Info("       [firstSnapshotPath] - path of the first snapshot");
            HelpLogger.Info("       [secondSnapshotPath] - path of the second snapshot");
            HelpLogger.Info("       Required [args]:");
            HelpLogger.Info("           -inside -outside - CAB location");
            HelpLogger.Info("           -x86 -x64 - MSI architecture");
            HelpLogger.Info("       Optional [args]:");
            // The allowed compression values match the lower-case keys accepted by the build
            // command's mapping.
            HelpLogger.Info("           -Compression - Compression level. Allowed values: \"none; min; normal; max\". Default value: \"min\"");
            HelpLogger.Info("           -CabSize - Cab file size in MB. Default value: 300. Max value: 2000");
            HelpLogger.Info("   Example:");
            HelpLogger.Info("       mrp build -FirstSnapshot \"C:\\Snapshot1.mrps\" -SecondSnapshot \"C:\\Snapshot2.mrps\" -inside -x86 -CabSize 300 -Compression none");
            HelpLogger.Info(string.Empty);
            HelpLogger.Info("\"applyTemplate\" command");
            HelpLogger.Info("   Description:");
            HelpLogger.Info("       Applies template to specified MSI or MST.");
            HelpLogger.Info("   Usage:");
            HelpLogger.Info("       mrp applyTemplate [templateNames...] -MsiPath [msiPath] -MstPath [mstPath]");
            HelpLogger.Info("   Args:");
            // Names must follow the command immediately because applyTemplate reads names only
            // until the first argument starting with a dash.
            HelpLogger.Info("       [templateNames...] - one or multiple space seperated template names. Must follow immediately after command");
            HelpLogger.Info("       [msiPath] - path of an existing msi file");
            HelpLogger.Info("       [mstPath] - path of a new or existing mst file");
            HelpLogger.Info("   Example:");
            HelpLogger.Info("       mrp applyTemplate MasterTemplate1 MasterTemplate2 -MsiPath \"C:\\Master.msi\" -MstPath \"C:\\Master.mst\"");
            HelpLogger.Info(string.Empty);
            HelpLogger.Info("\"activate\" command");
            HelpLogger.Info("   Description:");
            HelpLogger.Info("       Activates license.");
            HelpLogger.Info("   Usage:");
            // -allusers switches the license target to the shared base license file instead of the
            // per-user application-data path.
            HelpLogger.Info("       mrp activate -email [email] -licensekey [licenseKey] -allusers");
            HelpLogger.Info("   Args:");
            HelpLogger.Info("       [email] - e-mail address assigned to Master Packager license key");
            HelpLogger.Info("       [licenseKey] - valid license key");
            HelpLogger.Info("   Optional Args:");
            HelpLogger.Info("       -allUsers - adds licence for all users");
            HelpLogger.Info("   Example:");
            HelpLogger.Info("       mrp activate -email example@example.com -licensekey \"1234567890\"");
        }
    }
}
