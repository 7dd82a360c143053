/*
 * Runs the mrp applyTemplate command and checks its exit code, its log lines and the Property
 * table of the result. In each test the constructor first points XDG_CONFIG_HOME at a folder under
 * root, captures snapshots, builds the MSI and writes the test template JSON. When the output is
 * an MST, the check opens a fresh copy of the MSI with that transform applied. Dispose deletes the
 * template, restores the environment variable and removes root. The "mrp" collection keeps these
 * tests from running in parallel with other tests that share the process-wide variable and mrp.
 */
using System;
using System.IO;
using System.Linq;
using MasterPackager.Database;
using Xunit;

namespace Backend.Tests.Templates
{
    /// <summary>
    /// Applies templates through mrp to copies of an MSI that mrp's build made from two captures
    /// around adding a file, in a folder in the user's home (the shipped exclusions leave the temp
    /// folder out). Beside the shipped ExampleTemplate, a test template changes a row that build
    /// wrote.
    /// </summary>
    [Collection("mrp")]
    public class ApplyTemplateTests : IDisposable
    {
        /// <summary>
        /// The JSON written in the constructor carries this same name as its TemplateName, and the
        /// file is named after it too.
        /// </summary>
        private const string TestTemplateName = "TestManufacturerTemplate";

        /// <summary>
        /// A fixed path beside the test binaries, shared by every test in the class; Dispose
        /// deletes it after each test.
        /// </summary>
        private static readonly string TestTemplatePath = Path.Combine(AppContext.BaseDirectory, "Templates", TestTemplateName + ".json");

        /// <summary>
        /// A new GUID per instance, so each test builds and changes its own MSI.
        /// </summary>
        private readonly string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "mrp-templates-" + Guid.NewGuid().ToString("N"));

        private readonly string msiPath;

        private readonly string mstPath;

        /// <summary>
        /// Read when the field is initialized, before the constructor overrides it, so Dispose can
        /// put back the caller's value, including null.
        /// </summary>
        private readonly string originalConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ApplyTemplateTests()
        {
            // This setting affects the whole process; the config folder is created first and its
            // full path is used.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(root, "config")).FullName);
            var app = Directory.CreateDirectory(Path.Combine(root, "app")).FullName;
            var registryFile = Path.Combine(root, "registry.reg");
            // An empty registry file is enough for these captures.
            File.WriteAllText(registryFile, string.Empty);
            // The returned pair are the snapshots taken before and after the action; build
            // receives them as -FirstSnapshot and -SecondSnapshot.
            var (first, second) = Mrp.CaptureAround(Path.Combine(root, "snapshots"), app, registryFile, () => File.WriteAllText(Path.Combine(app, "app.exe"), "app"));

            msiPath = Path.Combine(root, "out", "app.msi");
            mstPath = Path.Combine(root, "out", "app.mst");
            // A failed build fails the constructor and therefore every test in the class.
            Assert.Equal(0, Mrp.Run("build", "-FirstSnapshot", first, "-SecondSnapshot", second, "-inside", "-x64", "-MsiPath", msiPath).ExitCode);
            // One Property row setting Manufacturer to "Test Manufacturer".
            File.WriteAllText(TestTemplatePath, "{ \"TemplateName\": \"" + TestTemplateName + "\", \"Rows\": [ { \"Table\": \"Property\", \"Values\": { \"Property\": \"Manufacturer\", \"Value\": \"Test Manufacturer\" } } ] }");
        }

        public void Dispose()
        {
            // The template file is removed first because it sits outside root, which the recursive
            // delete clears.
            File.Delete(TestTemplatePath);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", originalConfigHome);
            Directory.Delete(root, true);
        }

        [Fact]
        public void ApplyTemplateIntoMsiSetsItsRows()
        {
            // Without -MstPath, the template is written into the MSI itself.
            var (exitCode, output) = Mrp.Run("applyTemplate", "ExampleTemplate", "-MsiPath", msiPath);

            Assert.Equal(0, exitCode);
            Assert.Contains("INFO  Template applied successfully: ExampleTemplate", output);
            AssertExampleTemplateRows(MsiDatabase.Open(msiPath));
        }

        [Fact]
        public void ApplyTemplateIntoNewMstLeavesMsiAndHoldsChange()
        {
            // Kept so the test can show the MSI bytes are untouched when the changes go to an MST.
            var original = File.ReadAllBytes(msiPath);

            var (exitCode, output) = Mrp.Run("applyTemplate", "ExampleTemplate", "-MsiPath", msiPath, "-MstPath", mstPath);

            Assert.Equal(0, exitCode);
            Assert.Contains("INFO  Creating new transform: " + mstPath, output);
            Assert.Equal(original, File.ReadAllBytes(msiPath));
            // The changes exist only in the transform, so they are checked on a copy with it
            // applied.
            AssertExampleTemplateRows(OpenFreshCopyWithTransform());
        }

        [Fact]
        public void ApplyTemplateIntoExistingMstKeepsItsChanges()
        {
            // The first run creates the MST with the Manufacturer change, so the second run finds
            // the file and logs "Applying transform" instead of "Creating new transform".
            Assert.Equal(0, Mrp.Run("applyTemplate", TestTemplateName, "-MsiPath", msiPath, "-MstPath", mstPath).ExitCode);

            var (exitCode, output) = Mrp.Run("applyTemplate", "ExampleTemplate", "-MsiPath", msiPath, "-MstPath", mstPath);

            Assert.Equal(0, exitCode);
            Assert.Contains("INFO  Applying transform: " + mstPath, output);
            var database = OpenFreshCopyWithTransform();
            AssertExampleTemplateRows(database);
            Assert.Equal("Test Manufacturer", Property(database, "Manufacturer"));
        }

        [Fact]
        public void ApplyTwoTemplatesSetsExistingRowByKeyAndAddsMissingOnes()
        {
            // Counted before applying, for the row arithmetic below.
            var rowsBefore = MsiDatabase.Open(msiPath).FindTable("Property").Rows.Count;

            var (exitCode, _) = Mrp.Run("applyTemplate", "ExampleTemplate", TestTemplateName, "-MsiPath", msiPath);

            Assert.Equal(0, exitCode);
            var database = MsiDatabase.Open(msiPath);
            AssertExampleTemplateRows(database);
            Assert.Equal("Test Manufacturer", Property(database, "Manufacturer"));
            // Both templates together add exactly three Property rows; Manufacturer is a row that
            // build wrote, so it is updated in place by key rather than added.
            Assert.Equal(rowsBefore + 3, database.FindTable("Property").Rows.Count);
        }

        [Theory]
        [InlineData("At least one template name must be provided to execute this command", "applyTemplate")]
        [InlineData("Failed to locate template with name \"NoSuchTemplate\"", "applyTemplate", "NoSuchTemplate", "-MsiPath", "{msi}")]
        [InlineData("-MsiPath argument is missing", "applyTemplate", "ExampleTemplate")]
        [InlineData("-MsiPath argument value is missing", "applyTemplate", "ExampleTemplate", "-MsiPath")]
        [InlineData("-MstPath argument value is missing", "applyTemplate", "ExampleTemplate", "-MsiPath", "{msi}", "-MstPath")]
        public void ApplyTemplateRefusesWrongArguments(string error, params string[] args)
        {
            var original = File.ReadAllBytes(msiPath);

            var (exitCode, output) = Mrp.Run(args.Select(arg => arg.Replace("{msi}", msiPath)).ToArray());

            Assert.Equal(1, exitCode);
            Assert.Contains("ERROR " + error, output);
            // Every refusal exits with 1 and leaves the MSI byte for byte as it was.
            Assert.Equal(original, File.ReadAllBytes(msiPath));
        }

        [Fact]
        public void ApplyTemplateRefusesNewMstWithoutChanges()
        {
            // The template is first written straight into the MSI, so the second run has nothing
            // to change and must not create the MST.
            Assert.Equal(0, Mrp.Run("applyTemplate", "ExampleTemplate", "-MsiPath", msiPath).ExitCode);

            var (exitCode, output) = Mrp.Run("applyTemplate", "ExampleTemplate", "-MsiPath", msiPath, "-MstPath", mstPath);

            Assert.Equal(1, exitCode);
            Assert.Contains("ERROR Failed to generate transform. No changes identified after applying templates", output);
            Assert.False(File.Exists(mstPath));
        }

        /// <summary>
        /// Overwrites copy.msi on each call, so the transform is always applied to an unchanged
        /// copy while msiPath stays as mrp left it.
        /// </summary>
        private MsiDatabase OpenFreshCopyWithTransform()
        {
            var copy = Path.Combine(root, "copy.msi");
            File.Copy(msiPath, copy, true);
            var database = MsiDatabase.Open(copy);
            database.ApplyTransform(mstPath);
            return database;
        }

        /// <summary>
        /// The values expected once ExampleTemplate is in effect; ProductName "app" is checked
        /// alongside them.
        /// </summary>
        private static void AssertExampleTemplateRows(MsiDatabase database)
        {
            Assert.Equal("1", Property(database, "ALLUSERS"));
            Assert.Equal("ReallySuppress", Property(database, "REBOOT"));
            Assert.Equal("1", Property(database, "ARPNOMODIFY"));
            Assert.Equal("app", Property(database, "ProductName"));
        }

        private static string Property(MsiDatabase database, string name)
        {
            // If no row has the given name and GetSingleResult yields null, the null-conditional
            // returns null instead of throwing.
            return database.FindTable("Property").FindRows().Where("Property", name).GetSingleResult()?["Value"].ValueAsString();
        }
    }
}
