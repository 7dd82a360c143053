namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// A new revision of an existing application: the folder whose files are uploaded, its primary
/// installer, and the detection and command details that an update may change.
/// </summary>
public class ApplicationUpdateMetadata
{
    public Guid ProductId { get; set; }

    public Guid UpdateId { get; set; }

    /// <summary>
    /// Every file under this folder is uploaded.
    /// </summary>
    public required string FolderPath { get; set; }

    /// <summary>
    /// The installer, absolute or relative to <see cref="FolderPath"/>; its type must stay the product's.
    /// </summary>
    public required string PrimaryInstallerFile { get; set; }

    public string? ArpDisplayNameMatch { get; set; }

    public string? ArpVersionMatch { get; set; }

    public string? MsiProductCode { get; set; }

    public string? CmdArguments { get; set; }

    public string? SilentUninstallArg { get; set; }

    public List<string>? ConflictingProcesses { get; set; }
}
