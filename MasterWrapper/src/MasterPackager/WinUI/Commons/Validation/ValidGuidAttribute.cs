using System.ComponentModel.DataAnnotations;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// A GUID such as an MSI product code, with or without braces. Empty passes: Required checks that.
/// </summary>
public sealed class ValidGuidAttribute() : ValidationAttribute("Value must be a valid GUID.")
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        return string.IsNullOrEmpty(value as string) || Guid.TryParse((string)value, out _)
            ? ValidationResult.Success
            : new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
    }
}
