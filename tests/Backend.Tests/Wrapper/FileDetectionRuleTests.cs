/*
 * Checks the UI file detection rule: its description and conversion back to the stored rule, the
 * validation messages SaveCommand sets field by field, and that EditCommand keeps edits only when
 * the dialog returns Primary.
 */
using System;
using System.Threading.Tasks;
using MasterWrapper.UI.Detection;
using Microsoft.UI.Xaml.Controls;
using Xunit;
using static Backend.Tests.Wrapper.DialogManagerDouble;
using FDR = MasterPackager.AppDeployToolkit.Detection.FileDetectionRule;

namespace Backend.Tests.Wrapper
{
    public class FileDetectionRuleTests
    {
        [Fact]
        public void NewStoredAndCopiedRulesDescribeThemselvesAndSaveAsThePackageRule()
        {
            var fresh = new FileDetectionRule(new DialogManagerDouble());
            // An empty FileOrFolder leaves two spaces between the colon and the bar.
            Assert.Equal("File or folder:  | Detection method: File or folder exists", fresh.Description);
            Assert.Equivalent(new FDR { DetectionMethod = "FileOrFolderExists", Operator = "Equals" }, fresh.ToPackageInfoDetectionRule());

            // Value is stored in round-trip form, and Is32bit adds a "32-bit" part to the
            // description.
            var stored = new FDR { Path = @"%ProgramFiles%\App", FileOrFolder = "app.exe", DetectionMethod = "DateModified", Operator = "GreaterThan", Value = "2024-05-06T14:30:00.0000000", Is32bit = true };
            var copy = new FileDetectionRule(new FileDetectionRule(new DialogManagerDouble(), stored));
            // The description shows the date in the current culture's "g" format, so the expected
            // text is built the same way and passes under any culture.
            Assert.Equal($"File or folder: app.exe | Detection method: Date modified | Operator: Greater than | Value: {new DateTime(2024, 5, 6, 14, 30, 0):g} | 32-bit: true", copy.Description);
            Assert.Equivalent(stored, copy.ToPackageInfoDetectionRule());
        }

        [Fact]
        public async Task SaveReportsWhatEachFieldLacks()
        {
            // The "|" in Path is not allowed, and "new" is not a version, which VersionComparison
            // requires.
            var rule = new FileDetectionRule(new DialogManagerDouble()) { Path = @"C:\Apps|Old", SelectedDetectionMethod = "VersionComparison", Value = "new" };
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.Equal("File path contains invalid characters.", Errors(rule, nameof(rule.Path)));
            Assert.Equal("File or folder name is required.", Errors(rule, nameof(rule.FileOrFolder)));
            Assert.Equal("Value must be a valid version.", Errors(rule, nameof(rule.Value)));

            // A backslash makes FileOrFolder invalid: only a bare name is allowed, and the folder
            // goes in Path.
            rule.FileOrFolder = @"bin\app.exe";
            rule.SelectedDetectionMethod = "SizeInMB";
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.Equal("File or folder name contains invalid characters.", Errors(rule, nameof(rule.FileOrFolder)));
            // SizeInMB needs a number, so "new" now gets a different message than under
            // VersionComparison.
            Assert.Equal("Value must be a number.", Errors(rule, nameof(rule.Value)));

            rule.Path = @"C:\Apps";
            rule.FileOrFolder = "app.exe";
            // A decimal size such as 12.5 counts as a number.
            rule.Value = "12.5";
            await rule.SaveCommand.ExecuteAsync(null);
            Assert.False(rule.HasErrors);
        }

        [Fact]
        public async Task EditCopiesBackOnlyOnPrimary()
        {
            // The lambda captures this variable, so changing it between calls changes the button
            // that the second dialog returns.
            var button = ContentDialogResult.Secondary;
            var rule = new FileDetectionRule(new DialogManagerDouble(content =>
            {
                var clone = (FileDetectionRule)content;
                clone.FileOrFolder = "app.exe";
                clone.SelectedDetectionMethod = "DateCreated";
                clone.Time = new TimeSpan(8, 0, 0);
                return button;
            }));

            await rule.EditCommand.ExecuteAsync(null);
            // The dialog edited a copy and answered Secondary, so the rule still shows its
            // defaults.
            Assert.Equal("File or folder:  | Detection method: File or folder exists", rule.Description);

            button = ContentDialogResult.Primary;
            await rule.EditCommand.ExecuteAsync(null);
            // With only Time set, the value shown is 08:00 on 1 January of the current year.
            Assert.Equal($"File or folder: app.exe | Detection method: Date created | Operator: Equals | Value: {new DateTime(DateTime.Now.Year, 1, 1, 8, 0, 0):g}", rule.Description);
        }
    }
}
