/*
 * Checks that each detection-rule factory reports the stored rule type it handles and turns a
 * stored rule into its UI rule with the same values. It also checks that the page view model adds
 * one rule of each kind and opens each rule's edit dialog with content of that rule's own UI type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MasterWrapper.UI.Detection;
using Microsoft.UI.Xaml.Controls;
using Xunit;
using FDR = MasterPackager.AppDeployToolkit.Detection.FileDetectionRule;
using MDR = MasterPackager.AppDeployToolkit.Detection.MsiDetectionRule;

namespace Backend.Tests.Wrapper
{
    public class DetectionRuleFactoryTests
    {
        [Fact]
        public void EachFactoryMakesItsUIRuleFromAStoredRule()
        {
            var dialogs = new DialogManagerDouble();
            IDetectionRuleFactory files = new FileDetectionRuleFactory(dialogs);
            IDetectionRuleFactory msis = new MsiDetectionRuleFactory(dialogs);
            var file = new FDR { Path = @"C:\Apps", FileOrFolder = "app.exe", DetectionMethod = "FileOrFolderExists", Operator = "Equals" };
            var msi = new MDR { ProductCode = "{6F1C2B7E-3A4D-4E5F-8A9B-0C1D2E3F4A5B}", Operator = "Equals" };

            // FDR and MDR are the stored package rule types aliased above; each factory reports
            // its own.
            Assert.Equal(typeof(FDR), files.SupportedRuleType);
            Assert.Equal(typeof(MDR), msis.SupportedRuleType);
            // IsType both checks and casts; Equivalent then compares public members, so converting
            // back must reproduce every stored value.
            Assert.Equivalent(file, Assert.IsType<FileDetectionRule>(files.Create(file)).ToPackageInfoDetectionRule());
            Assert.Equivalent(msi, Assert.IsType<MsiDetectionRule>(msis.Create(msi)).ToPackageInfoDetectionRule());
            // Without an argument, the factory makes a new blank rule of its UI type.
            Assert.IsType<MsiDetectionRule>(msis.Create());
        }

        [Fact]
        public async Task ThePageAddsOneRuleOfEachKindThatEditsInTheAppsDialogs()
        {
            var shown = new List<object>();
            // Every dialog is recorded and answered with None, so no edit is kept.
            var page = new DetectionRulesViewModel(new DialogManagerDouble(content => { shown.Add(content); return ContentDialogResult.None; }));

            page.AddFileRuleCommand.Execute(null);
            page.AddMsiRuleCommand.Execute(null);
            page.AddRegistryRuleCommand.Execute(null);
            foreach (var rule in page.Rules)
            {
                await rule.EditCommand.ExecuteAsync(null);
            }

            Assert.Equal(["File", "MSI Product Code", "Registry"], page.Rules.Select(rule => rule.DisplayValue));
            // Editing a rule shows content of the same UI type as the rule.
            Assert.Equal([typeof(FileDetectionRule), typeof(MsiDetectionRule), typeof(RegistryDetectionRule)], shown.Select(content => content.GetType()));
        }
    }
}
