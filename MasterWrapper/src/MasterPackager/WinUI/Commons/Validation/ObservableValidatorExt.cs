using CommunityToolkit.Mvvm.ComponentModel;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// An ObservableValidator whose view models check all their validated properties at once, as on
/// saving.
/// </summary>
public abstract class ObservableValidatorExt : ObservableValidator
{
    /// <summary>
    /// Validates every property, raising ErrorsChanged; HasErrors then tells whether any failed.
    /// </summary>
    protected void Validate()
    {
        ValidateAllProperties();
    }
}
