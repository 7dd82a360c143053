using System;
using System.IO;

namespace MasterRepackager
{
    /// <summary>
    /// Where mrp keeps its files: the per-user and all-users licence files that activate writes,
    /// and the default path of an MSI that build makes.
    /// </summary>
    public class MrpFilesAndDirectories
    {
        /// <summary>
        /// Gives names like Repack_050324_93015.msi, after the snapshot names of capture.
        /// </summary>
        private const string RepackMsiName = "Repack_{0:ddMMyy_Hmmss}.msi";

        private const string LicenseFileName = "License.lic";

        public string AppDataLicensePath => Path.Combine(AppDataDirectory, LicenseFileName);

        public string BaseLicenseFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.DoNotVerify), "MasterPackager", LicenseFileName);

        private static string AppDataDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "MasterPackager");

        /// <summary>
        /// A new timestamped MSI path in the per-user repacks folder, which it creates.
        /// </summary>
        public string GenerateRepackMsiPath()
        {
            var directory = Directory.CreateDirectory(Path.Combine(AppDataDirectory, "Repacks"));
            return Path.Combine(directory.FullName, string.Format(RepackMsiName, DateTime.Now));
        }
    }
}
