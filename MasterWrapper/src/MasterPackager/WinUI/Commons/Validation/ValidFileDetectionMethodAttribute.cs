using System.ComponentModel.DataAnnotations;
using System.Globalization;
using MasterWrapper.UI.Detection;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// The value of a file rule holds what its detection method compares: a number for SizeInMB, a
/// version for VersionComparison. The other methods take no value (dates have their own fields).
/// </summary>
public sealed class ValidFileDetectionMethodAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        var text = value as string;
        return ((FileDetectionRule)validationContext.ObjectInstance).SelectedDetectionMethod switch
        {
            "SizeInMB" when !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _) => new ValidationResult("Value must be a number."),
            "VersionComparison" when !Version.TryParse(text, out _) => new ValidationResult("Value must be a valid version."),
            _ => ValidationResult.Success
        };
    }
}
