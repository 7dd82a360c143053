/*
 * Runs the mrp command's activate verb and LicenseManager and checks where the licence file would
 * go and that a refused key leaves no usable licence. Each test gets a fresh temp folder as
 * XDG_CONFIG_HOME, set in the constructor; Dispose restores the saved value and deletes the
 * folder. The variable is process-wide, so the "mrp" collection keeps these tests from running in
 * parallel with the rest of that collection.
 */
using System;
using System.IO;
using MasterPackager.Licensing;
using Xunit;

namespace Backend.Tests.Activate
{
    /// <summary>
    /// The per-user licence path comes from the user's application-data folder, which on Linux is
    /// XDG_CONFIG_HOME: it points at a temp folder here so nothing reaches the real one.
    /// </summary>
    [Collection("mrp")]
    public class ActivateTests : IDisposable
    {
        private readonly string tempDirectory = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Saved before the constructor changes the variable; it may be null, and setting null in
        /// Dispose removes the variable again.
        /// </summary>
        private readonly string originalConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ActivateTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", tempDirectory);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", originalConfigHome);
            Directory.Delete(tempDirectory, true);
        }

        [Theory]
        [InlineData(false, Environment.SpecialFolder.ApplicationData)]
        [InlineData(true, Environment.SpecialFolder.CommonApplicationData)]
        public void ActivateIsRefusedAtThePathItPicksAndWritesNoFile(bool allUsers, Environment.SpecialFolder folder)
        {
            var args = new[] { "activate", "-email", "example@example.com", "-licensekey", "1234567890" };
            // With -AllUsers the licence path is expected under CommonApplicationData, without it
            // under ApplicationData.
            var (exitCode, output) = Mrp.Run(allUsers ? [.. args, "-AllUsers"] : args);

            // DoNotVerify gives the path even when the folder does not exist yet.
            var expectedPath = Path.Combine(Environment.GetFolderPath(folder, Environment.SpecialFolderOption.DoNotVerify), "MasterPackager", "License.lic");
            // A refused activation still exits with 0, while a missing argument exits with 1.
            Assert.Equal(0, exitCode);
            Assert.Contains($"at: {expectedPath}", output);
            Assert.Contains("ERROR License activation failed. Reason: The license server refused the license key for example@example.com", output);
            Assert.False(File.Exists(expectedPath));
        }

        [Fact]
        public void ActivateWithoutParametersIsRejected()
        {
            var (exitCode, output) = Mrp.Run("activate");

            Assert.Equal(1, exitCode);
            Assert.Contains("ERROR -LicenseKey argument is missing", output);
        }

        [Fact]
        public void StoredLicenseThatTheServerRefusesIsNotHandedOut()
        {
            var licensePath = Path.Combine(tempDirectory, "License.lic");
            File.WriteAllText(licensePath, "{\"Key\":\"1234567890\",\"Email\":\"example@example.com\",\"Company\":\"Example\"}");

            Assert.Null(new LicenseManager(licensePath).GetLicense());
        }
    }
}
