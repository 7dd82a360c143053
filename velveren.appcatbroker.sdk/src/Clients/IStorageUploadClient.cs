using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Clients;

/// <summary>
/// Client for uploading files to storage endpoints.
/// Handles both single file uploads and chunked uploads for large files.
/// </summary>
internal interface IStorageUploadClient
{
    /// <summary>
    /// Uploads a file, automatically choosing between single file upload or chunked upload based on file size.
    /// Uses the global UpdateId for all upload operations.
    /// </summary>
    /// <param name="fileId">Global UpdateId (application or update) used as X-File-Id in upload chunks.</param>
    /// <param name="uploadPath">Relative path for the upload endpoint.</param>
    /// <param name="completePath">Relative path for the complete endpoint (used only for chunked uploads).</param>
    /// <param name="revisionId">X-Revision-Id header value. Supplied from the create/update initial request response.</param>
    /// <param name="fileType">X-File-Type header value.</param>
    /// <param name="fileHashes">Pre-computed hashes and metadata for the file.</param>
    /// <param name="uploadOptions">Upload options including chunk size, concurrency, retry settings, etc.</param>
    /// <param name="progress">Optional progress reporter.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Upload result containing success status and metrics.</returns>
    Task<UploadResult> UploadFileAsync(
        string fileId,
        string uploadPath,
        string completePath,
        int revisionId,
        UpdateFileType fileType,
        FileHashes fileHashes,
        ChunkUploadOptions? uploadOptions = null,
        IProgress<UploadProgress>? progress = null,
        CancellationToken cancellationToken = default);
}
