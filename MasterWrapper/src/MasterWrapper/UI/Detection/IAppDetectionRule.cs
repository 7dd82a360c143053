using CommunityToolkit.Mvvm.Input;

namespace MasterWrapper.UI.Detection;

/// <summary>
/// What the editable rules share: their list labels, their Edit and Save commands and the package
/// rule they save as.
/// </summary>
internal interface IAppDetectionRule
{
    string DisplayValue { get; }

    string? Description { get; }

    IAsyncRelayCommand EditCommand { get; }

    IAsyncRelayCommand SaveCommand { get; }

    MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule ToPackageInfoDetectionRule();
}
