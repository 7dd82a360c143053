namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Stages of the file upload process.
/// </summary>
public enum UploadStage
{
    /// <summary>
    /// Computing file hashes and metadata.
    /// </summary>
    ComputingHashes,

    /// <summary>
    /// Uploading file chunks.
    /// </summary>
    Uploading,

    /// <summary>
    /// Upload completed successfully.
    /// </summary>
    Completed,

    /// <summary>
    /// Finalizing the upload process.
    /// </summary>
    Finalizing
}
