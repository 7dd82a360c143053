namespace MasterPackager.Package
{
    /// <summary>
    /// A file of a package: SourcePath is read when building, TargetPath is where it installs.
    /// </summary>
    public class FileSystemEntry
    {
        public string SourcePath { get; set; }

        public string TargetPath { get; set; }
    }
}
