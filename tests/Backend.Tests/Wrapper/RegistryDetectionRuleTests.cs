/*
 * Checks the UI registry detection rule: its description and conversion back to the stored rule,
 * validation on save, and hive shortening. It also checks how ValueName and the selected method
 * change the method labels and the operators offered, that EditCommand keeps edits only on
 * Primary, and when the converter hides the value field.
 */
using System.Linq;
using System.Threading.Tasks;
using MasterWrapper.UI.Detection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Xunit;
using static Backend.Tests.Wrapper.DialogManagerDouble;
using RDR = MasterPackager.AppDeployToolkit.Detection.RegistryDetectionRule;

namespace Backend.Tests.Wrapper
{
    public class RegistryDetectionRuleTests
    {
        [Fact]
        public void NewStoredAndCopiedRulesDescribeThemselvesAndSaveAsThePackageRule()
        {
            var fresh = new RegistryDetectionRule(new DialogManagerDouble());
            // A new rule defaults to KeyExists with Equals, and with no ValueName the description
            // leaves out "Value Name".
            Assert.Equal("Detection method: Key exists", fresh.Description);
            Assert.Equivalent(new RDR { DetectionMethod = "KeyExists", Operator = "Equals" }, fresh.ToPackageInfoDetectionRule());

            var stored = new RDR { KeyPath = @"HKLM\SOFTWARE\App", ValueName = "Version", DetectionMethod = "VersionComparison", Operator = "LessThan", Value = "2.0", Is32bit = true };
            var copy = new RegistryDetectionRule(new RegistryDetectionRule(new DialogManagerDouble(), stored));
            Assert.Equal("Value Name: Version | Detection method: Version comparison | Operator: Less than | Value: 2.0 | 32-bit: true", copy.Description);
            Assert.Equivalent(stored, copy.ToPackageInfoDetectionRule());
        }

        [Fact]
        public async Task SaveReportsErrorsOrShortensTheHive()
        {
            // "HKLM:" has a colon after the hive, and "two" fails IntegerComparison.
            var rule = new RegistryDetectionRule(new DialogManagerDouble()) { KeyPath = @"HKLM:\SOFTWARE\App", SelectedDetectionMethod = "IntegerComparison", Value = "two" };
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.Equal("Remove colon after hive name.", Errors(rule, nameof(rule.KeyPath)));
            Assert.Equal("Value must be a number.", Errors(rule, nameof(rule.Value)));
            // A save that fails leaves the key path exactly as typed.
            Assert.Equal(@"HKLM:\SOFTWARE\App", rule.KeyPath);

            // A null key path gets the "required" message, and VersionComparison changes the
            // message for the same "two".
            rule.KeyPath = null;
            rule.SelectedDetectionMethod = "VersionComparison";
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.Equal("Key path is required.", Errors(rule, nameof(rule.KeyPath)));
            Assert.Equal("Value must be a valid version.", Errors(rule, nameof(rule.Value)));

            rule.Value = "2.0";
            // A full hive name is shortened to its abbreviation regardless of case, while a key
            // path that is only "HKEY_USERS" is kept as it is.
            foreach (var (keyPath, saved) in new[] { (@"hkey_local_machine\SOFTWARE\App", @"HKLM\SOFTWARE\App"), ("HKEY_USERS", "HKEY_USERS") })
            {
                rule.KeyPath = keyPath;
                await rule.SaveCommand.ExecuteAsync(null);
                Assert.Equal(saved, rule.KeyPath);
            }
        }

        [Fact]
        public void ValueNameSwitchesMethodLabelsAndMethodSwitchesOperators()
        {
            // Setting GreaterThan first shows that a later change of method resets an operator the
            // new method does not offer.
            var rule = new RegistryDetectionRule(new DialogManagerDouble()) { SelectedOperator = "GreaterThan" };

            rule.ValueName = "Version";
            // With a value name, the first method's label reads "Value exists" instead of "Key
            // exists".
            Assert.Equal("Value exists", rule.DetectionMethods[0].Value);

            rule.SelectedDetectionMethod = "StringComparison";
            // StringComparison offers only the two equality operators, so GreaterThan falls back
            // to Equals.
            Assert.Equal(new[] { "Equals", "NotEqualTo" }, rule.Operators.Select(x => x.Key));
            Assert.Equal("Equals", rule.SelectedOperator);

            rule.ValueName = "";
            Assert.Equal("Key exists", rule.DetectionMethods[0].Value);
            // Clearing ValueName changes the labels only; the selected method is kept.
            Assert.Equal("StringComparison", rule.SelectedDetectionMethod);

            rule.SelectedDetectionMethod = "IntegerComparison";
            // IntegerComparison offers six operators.
            Assert.Equal(6, rule.Operators.Count);
        }

        [Fact]
        public async Task EditCopiesBackOnlyOnPrimary()
        {
            // None, like Secondary, discards the edits made in the dialog.
            var button = ContentDialogResult.None;
            var rule = new RegistryDetectionRule(new DialogManagerDouble(content =>
            {
                var clone = (RegistryDetectionRule)content;
                clone.KeyPath = @"HKLM\SOFTWARE\App";
                clone.SelectedDetectionMethod = "StringComparison";
                clone.SelectedOperator = "NotEqualTo";
                clone.Value = "x";
                return button;
            }));

            await rule.EditCommand.ExecuteAsync(null);
            Assert.Equivalent(new RDR { DetectionMethod = "KeyExists", Operator = "Equals" }, rule.ToPackageInfoDetectionRule());

            button = ContentDialogResult.Primary;
            await rule.EditCommand.ExecuteAsync(null);
            Assert.Equivalent(new RDR { KeyPath = @"HKLM\SOFTWARE\App", DetectionMethod = "StringComparison", Operator = "NotEqualTo", Value = "x" }, rule.ToPackageInfoDetectionRule());
        }

        [Fact]
        public void ConverterHidesTheValueOnlyForExistenceChecks()
        {
            var converter = new RegistryDetectionMethodToVisibilityConverter();
            // Both existence checks hide the value; any other method, even null, shows it.
            Assert.Equal(Visibility.Collapsed, converter.Convert("KeyExists", null, null, null));
            Assert.Equal(Visibility.Collapsed, converter.Convert("KeyDoesNotExist", null, null, null));
            Assert.Equal(Visibility.Visible, converter.Convert(null, null, null, null));
        }
    }
}
