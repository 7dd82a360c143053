namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Progress of hashing and uploading: of the current file, and overall across the application's files.
/// </summary>
public class UploadProgress
{
    public string? FileName { get; set; }

    public long TotalBytes { get; set; }

    public long BytesUploaded { get; set; }

    public int TotalChunks { get; set; }

    public int ChunksUploaded { get; set; }

    public UploadStage Stage { get; set; }

    public string? Message { get; set; }

    public int TotalFiles { get; set; }

    public int FilesProcessed { get; set; }

    public long TotalBytesOverall { get; set; }

    public long BytesUploadedOverall { get; set; }
}
