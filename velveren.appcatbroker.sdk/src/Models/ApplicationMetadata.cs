using velveren.appcatbroker.client;

namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// What a new application is made of: the folder whose files are uploaded, its primary installer,
/// and the catalogue entry's details.
/// </summary>
public class ApplicationMetadata
{
    public required string DisplayName { get; set; }

    /// <summary>
    /// Every file under this folder is uploaded.
    /// </summary>
    public required string FolderPath { get; set; }

    /// <summary>
    /// The installer, absolute or relative to <see cref="FolderPath"/>; its extension gives the installer type.
    /// </summary>
    public required string PrimaryInstallerFile { get; set; }

    public string? Description { get; set; }

    public string? Publisher { get; set; }

    public RequirementArchitecture Architecture { get; set; }

    public string? Language { get; set; }

    public InstallationBehavior InstallContext { get; set; } = InstallationBehavior.System;

    public string? CmdArguments { get; set; }

    public string? SilentUninstallArg { get; set; }

    public List<string>? ConflictingProcesses { get; set; }

    public string? DocumentationUrl { get; set; }

    public string? Notes { get; set; }

    public string? ArpDisplayNameMatch { get; set; }

    public string? ArpVersionMatch { get; set; }

    public string? MsiProductCode { get; set; }

    public string? InformationalUrl { get; set; }

    public string? PrivacyUrl { get; set; }

    public string? Developer { get; set; }

    public string? IntuneNotes { get; set; }

    public string? Owner { get; set; }

    /// <summary>
    /// A BMP or PNG icon, uploaded when the file exists.
    /// </summary>
    public string? IconPath { get; set; }
}
