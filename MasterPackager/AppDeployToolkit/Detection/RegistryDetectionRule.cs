/*
 * Holds a registry detection rule as plain settable strings and one flag; nothing here checks the
 * key path.
 */
namespace MasterPackager.AppDeployToolkit.Detection
{
    public class RegistryDetectionRule : IAppDetectionRule
    {
        public string KeyPath { get; set; }

        public string ValueName { get; set; }

        public string DetectionMethod { get; set; }

        public string Operator { get; set; }

        public string Value { get; set; }

        public bool Is32bit { get; set; }
    }
}
