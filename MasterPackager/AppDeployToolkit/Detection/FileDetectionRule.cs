/*
 * Holds a path-based detection rule as plain settable strings and one flag; nothing here checks or
 * converts them.
 */
namespace MasterPackager.AppDeployToolkit.Detection
{
    public class FileDetectionRule : IAppDetectionRule
    {
        public string Path { get; set; }

        public string FileOrFolder { get; set; }

        public string DetectionMethod { get; set; }

        public string Operator { get; set; }

        public string Value { get; set; }

        public bool Is32bit { get; set; }
    }
}
