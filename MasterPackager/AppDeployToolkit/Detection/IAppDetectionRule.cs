namespace MasterPackager.AppDeployToolkit.Detection
{
    /// <summary>
    /// A detection rule as the package stores it.
    /// </summary>
    public interface IAppDetectionRule
    {
    }
}
