using System.ComponentModel.DataAnnotations;

namespace MasterPackager.WinUI.Commons.Validation;

/// <summary>
/// A registry key path written as the registry writes it: "HKLM\SOFTWARE\App", not PowerShell's
/// "HKLM:\SOFTWARE\App".
/// </summary>
public sealed class ValidRegistryKeyPathSyntaxAttribute() : ValidationAttribute("Remove colon after hive name.")
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        return value is string keyPath && keyPath.Split('\\')[0].EndsWith(':')
            ? new ValidationResult(FormatErrorMessage(validationContext.DisplayName))
            : ValidationResult.Success;
    }
}
