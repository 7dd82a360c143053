namespace MasterRepackager.Exclusions
{
    /// <summary>
    /// The registry keys and values that a build leaves out, read from the registry exclusion
    /// file: a pattern names a key (and so all beneath it) or a key's value as key\name.
    /// </summary>
    public class RegistryExclusionConfig : ExclusionConfig
    {
        public RegistryExclusionConfig(string exclusionFilePath) : base(exclusionFilePath)
        {
        }

        public bool IsExcluded(string key, string name) => this.IsExcluded(key + "\\" + name);
    }
}
