namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Outcome of uploading one file.
/// </summary>
public class UploadResult
{
    public bool Success { get; private init; }

    public string? FileName { get; private init; }

    public int TotalChunks { get; private init; }

    public long TotalBytes { get; private init; }

    public TimeSpan Duration { get; private init; }

    public string? ErrorMessage { get; private init; }

    /// <summary>
    /// The exception behind a failure, read by the retry policies to tell its HTTP status.
    /// </summary>
    public Exception? Exception { get; private init; }

    public static UploadResult CreateSuccess(string fileName, int totalChunks, long totalBytes, TimeSpan duration) => new()
    {
        Success = true,
        FileName = fileName,
        TotalChunks = totalChunks,
        TotalBytes = totalBytes,
        Duration = duration
    };

    public static UploadResult CreateFailure(string errorMessage, Exception? exception = null) => new()
    {
        ErrorMessage = errorMessage,
        Exception = exception
    };
}
