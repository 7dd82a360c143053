using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using MasterPackager.Logging;

namespace MasterPackager.Licensing
{
    /// <summary>
    /// Activates and reads licences. A licence is stored, or handed out, only when every
    /// validator finds it Valid; LicenseServerValidator asks the licence server.
    /// </summary>
    public class LicenseManager
    {
        private readonly string[] licenseFilePaths;

        /// <param name="licenseFilePaths">The stored licences GetLicense reads, first found first.</param>
        public LicenseManager(params string[] licenseFilePaths)
        {
            this.licenseFilePaths = licenseFilePaths;
        }

        public ReadOnlyCollection<ILicenseValidator> Validators { get; } = new ReadOnlyCollection<ILicenseValidator>(new ILicenseValidator[] { new LicenseServerValidator() });

        public LicenseValidationAttempt LastValidationAttempt { get; private set; }

        /// <summary>
        /// Validates the key and e-mail and, only when they are Valid, writes the licence to path.
        /// </summary>
        public void ValidateAndCreateLicense(string key, string email, string path)
        {
            Logger.Info($"Activating license for {email} at: {path}");
            LastValidationAttempt = Validate(new License { Key = key, Email = email });
            if (LastValidationAttempt.Status == LicenseStatus.Valid)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(LastValidationAttempt.License));
            }
        }

        /// <summary>
        /// The first stored licence that validates, or null when none does.
        /// </summary>
        public License GetLicense()
        {
            foreach (var path in licenseFilePaths.Where(File.Exists))
            {
                var license = ReadLicense(path);
                var attempt = license == null ? null : Validate(license);
                if (attempt?.Status == LicenseStatus.Valid)
                {
                    return attempt.License;
                }
            }

            return null;
        }

        private static License ReadLicense(string path)
        {
            try
            {
                return JsonSerializer.Deserialize<License>(File.ReadAllText(path));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private LicenseValidationAttempt Validate(License license)
        {
            LicenseValidationAttempt attempt = null;
            foreach (var validator in Validators)
            {
                attempt = validator.Validate(license);
                license = attempt.License;
                if (attempt.Status != LicenseStatus.Valid)
                {
                    break;
                }
            }

            return attempt;
        }
    }
}
