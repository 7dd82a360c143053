using System.ComponentModel.DataAnnotations;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// The name of a file rule: one file or folder name, so no path separators nor any of
/// : * ? " &lt; &gt; |. Empty passes: Required checks that.
/// </summary>
public sealed class ValidFileDetectionFileOrFolderAttribute() : ValidationAttribute("File or folder name contains invalid characters.")
{
    private static readonly char[] InvalidChars = ['\\', '/', ':', '*', '?', '"', '<', '>', '|'];

    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        return value is string name && name.IndexOfAny(InvalidChars) >= 0
            ? new ValidationResult(FormatErrorMessage(validationContext.DisplayName))
            : ValidationResult.Success;
    }
}
