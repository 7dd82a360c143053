using System.ComponentModel.DataAnnotations;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// The folder of a file rule: a Windows path, so none of &lt; &gt; " | ? * and a colon only after
/// the drive letter. Empty passes: Required checks that.
/// </summary>
public sealed class ValidFileDetectionPathAttribute() : ValidationAttribute("File path contains invalid characters.")
{
    private static readonly char[] InvalidChars = ['<', '>', '"', '|', '?', '*'];

    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        return value is string path && (path.IndexOfAny(InvalidChars) >= 0 || path.LastIndexOf(':') > 1)
            ? new ValidationResult(FormatErrorMessage(validationContext.DisplayName))
            : ValidationResult.Success;
    }
}
