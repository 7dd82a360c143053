/*
 * Holds a product-code detection rule as plain settable values; nothing here validates the code,
 * version or operator.
 */
namespace MasterPackager.AppDeployToolkit.Detection
{
    public class MsiDetectionRule : IAppDetectionRule
    {
        public string ProductCode { get; set; }

        public bool ShouldCheckVersion { get; set; }

        public string Operator { get; set; }

        public string ProductVersion { get; set; }
    }
}
