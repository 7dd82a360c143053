namespace MasterPackager.CLBase
{
    /// <summary>
    /// A command-line command: the names that select it and what it does.
    /// </summary>
    public interface ICLCommand
    {
        string[] Commands { get; }

        void Execute(string[] args);
    }
}
