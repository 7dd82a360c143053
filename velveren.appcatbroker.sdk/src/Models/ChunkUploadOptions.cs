namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Tunes how files are hashed and uploaded: chunk size, concurrency, retries and the per-request timeout.
/// </summary>
public class ChunkUploadOptions
{
    /// <summary>
    /// Size in bytes of each chunk of a file too large for a single upload.
    /// </summary>
    public int ChunkSize { get; set; } = 10 * 1024 * 1024;

    /// <summary>
    /// Chunks of one file uploaded at the same time.
    /// </summary>
    public int MaxChunkConcurrency { get; set; } = 4;

    /// <summary>
    /// Retries of a failed chunk before the upload gives up.
    /// </summary>
    public int RetryAttempts { get; set; } = 3;

    /// <summary>
    /// Timeout of each upload request.
    /// </summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromMinutes(10);

    /// <summary>
    /// Files hashed at the same time.
    /// </summary>
    public int MaxHashingConcurrency { get; set; } = 4;

    /// <summary>
    /// Files uploaded at the same time.
    /// </summary>
    public int MaxFileConcurrency { get; set; } = 4;
}
