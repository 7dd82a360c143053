/*
 * Activates a license from the command line. It reads the key and e-mail arguments, picks either a
 * per-user or a shared license file, and asks the shared LicenseManager to validate the key and
 * write the license there. A failed activation does not throw; it is reported through the error
 * log with the manager's validation message.
 */
using MasterPackager.CLBase;
using MasterPackager.Commons;
using MasterPackager.Licensing;
using MasterPackager.Logging;
using MasterRepackager;

namespace MasterRepackagerCL
{
    public class ActivateLicenseCommand : CLCommand
    {
        public override string[] Commands => new string[] { "activate" };

        private static readonly CommandLineArg EmailParam = new CommandLineArg("-Email");

        private static readonly CommandLineArg LicenseKeyParam = new CommandLineArg("-LicenseKey");

        private static readonly CommandLineArg AllUsersParam = new CommandLineArg("-AllUsers");

        public override void Execute(string[] args)
        {
            if (args.IsEmpty())
            {
                throw new UnsupportedCLArgException("No input parameters were provided.");
            }

            var licenseManager = DependencyManager.Find<LicenseManager>();

            // The outcome of this call is read back from LastValidationAttempt, so the call must
            // come before the check below.
            licenseManager.ValidateAndCreateLicense(GetParamValue(args, LicenseKeyParam), GetParamValue(args, EmailParam), GetLicensePath(args));

            if (licenseManager.LastValidationAttempt.License == null || licenseManager.LastValidationAttempt?.Status != LicenseStatus.Valid)
            {
                Logger.Error($"License activation failed. Reason: {licenseManager.LastValidationAttempt.ValidationMsg}");
            }
        }

        /// <summary>
        /// Without -AllUsers the license goes to the application-data path; with it, the license
        /// goes to the base license file path.
        /// </summary>
        private string GetLicensePath(string[] args)
        {
            return !ContainsParam(args, AllUsersParam) ? DependencyManager.Find<MrpFilesAndDirectories>().AppDataLicensePath : DependencyManager.Find<MrpFilesAndDirectories>().BaseLicenseFilePath;
        }
    }
}
