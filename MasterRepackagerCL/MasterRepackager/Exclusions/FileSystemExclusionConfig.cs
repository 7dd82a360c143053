namespace MasterRepackager.Exclusions
{
    /// <summary>
    /// The files and folders that a build leaves out, read from the file system exclusion file.
    /// </summary>
    public class FileSystemExclusionConfig : ExclusionConfig
    {
        public FileSystemExclusionConfig(string exclusionFilePath) : base(exclusionFilePath)
        {
        }
    }
}
