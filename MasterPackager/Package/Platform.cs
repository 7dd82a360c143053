namespace MasterPackager.Package
{
    /// <summary>
    /// The processor architecture that a package installs on.
    /// </summary>
    public enum Platform
    {
        X86,
        X64
    }
}
