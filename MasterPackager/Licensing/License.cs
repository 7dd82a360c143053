namespace MasterPackager.Licensing
{
    /// <summary>
    /// A licence: the key and e-mail it was activated with, and the company, edition and type
    /// that the licence server gives for them.
    /// </summary>
    public class License
    {
        public string Key { get; set; }

        public string Email { get; set; }

        public string Company { get; set; }

        public string Edition { get; set; }

        public string Type { get; set; }
    }
}
