using System.ComponentModel.DataAnnotations;
using MasterPackager.Commons;
using MasterWrapper.UI.Detection;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// The value of a registry rule holds what its detection method compares: an integer for
/// IntegerComparison, a version for VersionComparison. String comparison takes any text.
/// </summary>
public sealed class ValidRegistryDetectionMethodAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        var text = value as string;
        return ((RegistryDetectionRule)validationContext.ObjectInstance).SelectedDetectionMethod switch
        {
            "IntegerComparison" when !text.IsNumeric() => new ValidationResult("Value must be a number."),
            "VersionComparison" when !Version.TryParse(text, out _) => new ValidationResult("Value must be a valid version."),
            _ => ValidationResult.Success
        };
    }
}
