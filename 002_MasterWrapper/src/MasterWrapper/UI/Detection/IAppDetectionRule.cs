namespace MasterWrapper.UI.Detection;

/// <summary>
/// What the editable rules share: their list labels and the package rule they save as.
/// </summary>
internal interface IAppDetectionRule
{
    string DisplayValue { get; }

    string? Description { get; }

    MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule ToPackageInfoDetectionRule();
}
