namespace MasterRepackager.Services
{
    /// <summary>
    /// A captured file to package: SourcePath is the file on disk, TargetPath where it installs.
    /// </summary>
    public class CapturedFilePath
    {
        public string SourcePath { get; set; }

        public string TargetPath { get; set; }
    }
}
