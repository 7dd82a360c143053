namespace MasterPackager.Database
{
    /// <summary>
    /// One field of a row. Windows Installer makes no difference between an empty and a null
    /// field: both read as the empty string.
    /// </summary>
    public class MsiValue
    {
        private readonly string value;

        public MsiValue(string value)
        {
            this.value = value ?? string.Empty;
        }

        public string ValueAsString()
        {
            return value;
        }
    }
}
