using System.ComponentModel.DataAnnotations;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// A dotted version such as 1.2.0. Empty passes: Required checks that.
/// </summary>
public sealed class ValidVersionAttribute() : ValidationAttribute("Value must be a valid version.")
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        return string.IsNullOrEmpty(value as string) || Version.TryParse((string)value, out _)
            ? ValidationResult.Success
            : new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
    }
}
