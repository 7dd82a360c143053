/*
 * Checks the UI MSI detection rule: its description and conversion back to the stored rule, the
 * validation messages SaveCommand sets, and that EditCommand keeps edits only on Primary. One test
 * builds a real MSI with mrp and checks that BrowseMsiFileCommand reads the product code and
 * version from it. The "mrp" collection keeps that test from running in parallel with other tests
 * that change XDG_CONFIG_HOME or run mrp.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MasterPackager.Database;
using MasterWrapper.UI.Detection;
using Microsoft.UI.Xaml.Controls;
using Xunit;
using static Backend.Tests.Wrapper.DialogManagerDouble;
using MDR = MasterPackager.AppDeployToolkit.Detection.MsiDetectionRule;

namespace Backend.Tests.Wrapper
{
    [Collection("mrp")]
    public class MsiDetectionRuleTests
    {
        /// <summary>
        /// A fixed, valid product code that several tests reuse.
        /// </summary>
        private const string ProductCode = "{6F1C2B7E-3A4D-4E5F-8A9B-0C1D2E3F4A5B}";

        [Fact]
        public void NewStoredAndCopiedRulesDescribeThemselvesAndSaveAsThePackageRule()
        {
            var fresh = new MsiDetectionRule(new DialogManagerDouble());
            // A fresh rule shows only its version-check flag; the operator defaults to Equals.
            Assert.Equal("Check version: False", fresh.Description);
            Assert.Equivalent(new MDR { Operator = "Equals" }, fresh.ToPackageInfoDetectionRule());

            var stored = new MDR { ProductCode = ProductCode, ShouldCheckVersion = true, Operator = "GreaterThan", ProductVersion = "1.2.0" };
            var copy = new MsiDetectionRule(new MsiDetectionRule(new DialogManagerDouble(), stored));
            // Operator and ProductVersion appear in the description only because
            // ShouldCheckVersion is true.
            Assert.Equal("Check version: True | Operator: Greater than | ProductVersion: 1.2.0", copy.Description);
            Assert.Equivalent(stored, copy.ToPackageInfoDetectionRule());
        }

        [Fact]
        public async Task SaveReportsWhatEachFieldLacks()
        {
            // "one" fails the version check, and ProductCode is still empty.
            var rule = new MsiDetectionRule(new DialogManagerDouble()) { ProductVersion = "one" };
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.Equal("ProductCode is required.", Errors(rule, nameof(rule.ProductCode)));
            Assert.Equal("ProductVersion must be a valid version.", Errors(rule, nameof(rule.ProductVersion)));

            // Hex digits that are not a complete GUID trigger a separate message from the empty
            // case.
            rule.ProductCode = "6F1C2B7E";
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.Equal("ProductCode must be a valid GUID.", Errors(rule, nameof(rule.ProductCode)));

            rule.ProductCode = ProductCode;
            rule.ProductVersion = "1.2.0";
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.False(rule.HasErrors);
        }

        [Fact]
        public async Task BrowseMsiFileReadsProductCodeAndVersionFromTheMsiThatMrpBuilt()
        {
            // In the user's home: the shipped exclusions leave the temp folder out of snapshots. The
            // build's telemetry goes to the application-data folder, here inside root.
            var root = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "mrp-wrapper-" + Guid.NewGuid().ToString("N"))).FullName;
            // Saved before the override, so the finally block can restore it, including null.
            var configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            try
            {
                var app = Directory.CreateDirectory(Path.Combine(root, "app")).FullName;
                var registryFile = Path.Combine(root, "registry.reg");
                // The registry file holds only the editor header line.
                File.WriteAllText(registryFile, "Windows Registry Editor Version 5.00\r\n");
                // Here the snapshots go directly into root.
                var (first, second) = Mrp.CaptureAround(root, app, registryFile, () => File.WriteAllText(Path.Combine(app, "app.exe"), "app"));
                var msiPath = Path.Combine(root, "out", "app.msi");
                Assert.Equal(0, Mrp.Run("build", "-FirstSnapshot", first, "-SecondSnapshot", second, "-outside", "-x64", "-MsiPath", msiPath).ExitCode);
                // Read from the built MSI so the test does not depend on which product code the
                // build chose.
                var builtProductCode = MsiDatabase.Open(msiPath).FindTable("Property").FindRows().Where("Property", "ProductCode").GetSingleResult()["Value"].ValueAsString();

                var dialogs = new DialogManagerDouble(pickedPath: msiPath);
                // The preset version shows that browsing replaces whatever was typed.
                var rule = new MsiDetectionRule(dialogs) { ProductVersion = "9.9" };
                await rule.BrowseMsiFileCommand.ExecuteAsync(null);

                // The dialog double records the extension it was asked for.
                Assert.Equal(".msi", dialogs.PickedExtension);
                Assert.True(Guid.TryParse(rule.ProductCode, out _));
                Assert.Equal(builtProductCode, rule.ProductCode);
                // "1.0.0" is the version that the command reads from the MSI that was just built.
                Assert.Equal("1.0.0", rule.ProductVersion);
            }
            finally
            {
                // Runs even if an assertion fails, so later tests see the original variable and no
                // leftover folder.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public async Task EditCopiesBackOnlyOnPrimary()
        {
            // Changed between the two edits through the lambda's capture.
            var button = ContentDialogResult.Secondary;
            var rule = new MsiDetectionRule(new DialogManagerDouble(content =>
            {
                var clone = (MsiDetectionRule)content;
                clone.ProductCode = ProductCode;
                clone.ShouldCheckVersion = true;
                clone.ProductVersion = "1.2.0";
                return button;
            }));

            await rule.EditCommand.ExecuteAsync(null);
            // Secondary discards the edits made to the copy, so the rule still converts to the
            // defaults.
            Assert.Equivalent(new MDR { Operator = "Equals" }, rule.ToPackageInfoDetectionRule());

            button = ContentDialogResult.Primary;
            await rule.EditCommand.ExecuteAsync(null);
            Assert.Equivalent(new MDR { ProductCode = ProductCode, ShouldCheckVersion = true, Operator = "Equals", ProductVersion = "1.2.0" }, rule.ToPackageInfoDetectionRule());
        }
    }
}
