namespace MasterPackager.Suite.Telemetry
{
    /// <summary>
    /// Sent when a program of the suite starts a job: which program, its version and the licence
    /// it runs under.
    /// </summary>
    public class LaunchEvent
    {
        public string App { get; set; }

        public string Version { get; set; }

        public string Company { get; set; }

        public string LicenseEmail { get; set; }

        public string LicenseEdition { get; set; }

        public string LicenseType { get; set; }
    }
}
