/*
 * Uploads one file to the storage service, choosing by size between a single multipart POST and a
 * chunked protocol. UploadFileAsync checks the path, starts a stopwatch and hands off to
 * UploadSingleFileAsync for files up to MaxSingleFileUploadSize, or to UploadChunkedFileAsync for
 * anything larger. The chunked path opens one shared read stream and runs a task per chunk under a
 * semaphore. Each chunk goes through UploadChunkWithRetryAsync and UploadChunkStreamingAsync, and
 * FinalizeUploadAsync sends a PUT to the complete path only after every chunk has succeeded. Every
 * request builds its URL from the current base URL and is bounded by the caller's token linked
 * with a per-request timeout.
 */
using Microsoft.Extensions.Logging;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Constants;
using velveren.appcatbroker.sdk.Helpers;
using velveren.appcatbroker.sdk.Models;
using System.Diagnostics;

namespace velveren.appcatbroker.sdk.Clients;

/// <summary>
/// Client for uploading files to storage endpoints.
/// Handles both single file uploads and chunked uploads for large files.
/// </summary>
internal class StorageUploadClient : IStorageUploadClient
{
    private readonly HttpClient _httpClient;
    private readonly ILogger<StorageUploadClient> _logger;
    /// <summary>
    /// Not readonly so BaseUrl can replace it; every request reads it at send time, so a change
    /// takes effect for the next chunk or request, even mid-upload.
    /// </summary>
    private string _uploadBaseUrl;

    /// <summary>
    /// All three arguments are required; a null one throws at construction rather than at the first
    /// upload.
    /// </summary>
    public StorageUploadClient(HttpClient httpClient, string uploadBaseUrl, ILogger<StorageUploadClient> logger)
    {
        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _uploadBaseUrl = uploadBaseUrl ?? throw new ArgumentNullException(nameof(uploadBaseUrl));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <inheritdoc />
    public string BaseUrl {
        get => _uploadBaseUrl;
        // Null is rejected here too, so later URL combining never sees a null base.
        set => _uploadBaseUrl = value ?? throw new ArgumentNullException(nameof(value));
    }

    /// <inheritdoc />
    public async Task<UploadResult> UploadFileAsync(
        string fileId,
        string uploadPath,
        string completePath,
        int revisionId,
        UpdateFileType fileType,
        FileHashes fileHashes,
        ChunkUploadOptions? uploadOptions = null,
        IProgress<UploadProgress>? progress = null,
        CancellationToken cancellationToken = default)
    {
        // The upload uses only the precomputed metadata: path, size, name and hashes all come from
        // fileHashes, and the file is not re-measured here.
        ArgumentNullException.ThrowIfNull(fileHashes);

        // A null options argument falls back to default chunk size, concurrency, retry count and
        // timeout.
        uploadOptions ??= new ChunkUploadOptions();
        // The stopwatch is started before branching so the reported duration covers the whole
        // upload, including finalization on the chunked path.
        var stopwatch = Stopwatch.StartNew();

        // Validate the file path is actually a file, not a directory
        var filePath = fileHashes.FilePath;
        // A directory path yields a failure result instead of an exception. Failures further on,
        // such as HTTP errors or timeouts, are thrown.
        if (Directory.Exists(filePath))
        {
            _logger.LogWarning("UploadFileAsync received a directory path, not a file: {Path}", filePath);
            return UploadResult.CreateFailure($"Path points to a directory, not a file: {filePath}");
        }

        var fileSize = fileHashes.FileSize;
        var fileName = fileHashes.FileName;

        _logger.LogInformation("Starting file upload: {FileName} ({FileSize} bytes) using UpdateId: {FileId} and upload path: {UploadPath}",
            fileName, fileSize, fileId, uploadPath);

        // Check if file size exceeds single upload limit
        if (fileSize <= SdkEnvironmentConstants.MaxSingleFileUploadSize)
        {
            _logger.LogDebug("File size ({FileSize} bytes) is under the limit ({MaxSize} bytes), using single file upload",
                fileSize, SdkEnvironmentConstants.MaxSingleFileUploadSize);

            return await UploadSingleFileAsync(
                fileHashes,
                fileId,
                uploadPath,
                revisionId,
                fileType,
                uploadOptions,
                stopwatch,
                progress,
                cancellationToken);
        }

        _logger.LogDebug("File size ({FileSize} bytes) exceeds the limit ({MaxSize} bytes), using chunked upload",
            fileSize, SdkEnvironmentConstants.MaxSingleFileUploadSize);

        return await UploadChunkedFileAsync(
            fileHashes,
            fileId,
            uploadPath,
            completePath,
            revisionId,
            fileType,
            uploadOptions,
            stopwatch,
            progress,
            cancellationToken);
    }

    private async Task<UploadResult> UploadSingleFileAsync(
        FileHashes fileHashes,
        string fileId,
        string uploadPath,
        int? revisionId,
        UpdateFileType? fileType,
        ChunkUploadOptions uploadOptions,
        Stopwatch stopwatch,
        IProgress<UploadProgress>? progress,
        CancellationToken cancellationToken)
    {
        _logger.LogDebug("Uploading single file {FileName} using multipart form data", fileHashes.FileName);

        // Report initial progress
        progress?.Report(new UploadProgress
        {
            FileName = fileHashes.FileName,
            TotalBytes = fileHashes.FileSize,
            BytesUploaded = 0,
            TotalChunks = 1,
            ChunksUploaded = 0,
            Stage = UploadStage.Uploading,
            Message = "Uploading file"
        });

        var uploadUrl = UrlHelper.CombineUrl(_uploadBaseUrl, uploadPath);
        // A fresh GUID per call is put into the form and the logs, so a failed request can be
        // matched to its log entry.
        var correlationId = Guid.NewGuid().ToString();

        // The form is disposed by this using when the method exits, after the request that wraps
        // it has also been disposed.
        using var form = await HttpHelper.CreateSingleFileUploadFormData(fileHashes, fileId, revisionId, fileType, correlationId);

        try
        {
            _logger.LogDebug("Uploading single file {FileName} to {UploadUrl} with correlation ID {CorrelationId}",
                fileHashes.FileName, uploadUrl, correlationId);

            using var request = new HttpRequestMessage(HttpMethod.Post, uploadUrl)
            {
                Content = form
            };

            // The timeout applies to this single request only; the linked source cancels when
            // either the caller cancels or the timeout elapses. It covers both the send and the
            // response validation.
            using var timeoutCts = new CancellationTokenSource(uploadOptions.Timeout);
            using var combinedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token);

            // ResponseHeadersRead lets the call return once headers arrive; the body, if any, is
            // left for the validation helper to read.
            using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, combinedCts.Token);
            await HttpHelper.ValidateResponseAsync(response, $"single file upload for {fileHashes.FileName}", combinedCts.Token);

            // Report completion
            progress?.Report(new UploadProgress
            {
                FileName = fileHashes.FileName,
                TotalBytes = fileHashes.FileSize,
                BytesUploaded = fileHashes.FileSize,
                TotalChunks = 1,
                ChunksUploaded = 1,
                Stage = UploadStage.Completed,
                Message = "File upload completed"
            });

            stopwatch.Stop();

            _logger.LogInformation("Successfully uploaded single file {FileName} using UpdateId: {FileId} in {Duration}",
                fileHashes.FileName, fileId, stopwatch.Elapsed);

            return UploadResult.CreateSuccess(fileHashes.FileName, 1, fileHashes.FileSize, stopwatch.Elapsed);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to upload single file {FileName} with correlation ID {CorrelationId}",
                fileHashes.FileName, correlationId);
            // The error is logged with the correlation ID and rethrown unchanged, so callers see
            // the original exception type.
            throw;
        }
    }

    private async Task<UploadResult> UploadChunkedFileAsync(
        FileHashes fileHashes,
        string fileId,
        string uploadPath,
        string completePath,
        int? revisionId,
        UpdateFileType? fileType,
        ChunkUploadOptions uploadOptions,
        Stopwatch stopwatch,
        IProgress<UploadProgress>? progress,
        CancellationToken cancellationToken)
    {
        // The chunk count is fixed before any task starts and is sent to the server with every
        // chunk, so it must agree with the window arithmetic used per chunk.
        var totalChunks = ChunkHelper.CalculateChunkCount(fileHashes.FileSize, uploadOptions.ChunkSize);

        _logger.LogDebug("File will be uploaded in {TotalChunks} chunks of {ChunkSize} bytes each",
            totalChunks, uploadOptions.ChunkSize);

        // Report initial progress
        progress?.Report(new UploadProgress
        {
            FileName = fileHashes.FileName,
            TotalBytes = fileHashes.FileSize,
            BytesUploaded = 0,
            TotalChunks = totalChunks,
            ChunksUploaded = 0,
            Stage = UploadStage.Uploading,
            Message = $"Uploading {totalChunks} chunks"
        });

        // Build file-level headers
        var extraHeaders = new Dictionary<string, string>
        {
            ["X-File-Sha1"] = fileHashes.Sha1Hex,
            ["X-File-Sha256"] = fileHashes.Sha256Hex,
            ["Operation-Type"] = "1"
        };
        // File type and revision headers are only added when a value is present; the public entry
        // point always supplies both, so on that path they are always sent.
        if (fileType.HasValue)
            extraHeaders["X-File-Type"] = ((int)fileType.Value).ToString();
        if (revisionId.HasValue)
            extraHeaders["X-Revision-Id"] = revisionId.Value.ToString();

        // Upload chunks with concurrency control
        var semaphore = new SemaphoreSlim(uploadOptions.MaxChunkConcurrency, uploadOptions.MaxChunkConcurrency);
        var uploadTasks = new List<Task>();
        var chunksCompleted = 0;
        long bytesCompleted = 0;
        // Guards the shared counters and the progress report so that concurrent completions
        // produce a consistent, increasing count.
        var progressLock = new object();

        // Single shared file stream with a cross-stream lock so that concurrent chunk
        // reads don't clobber the stream's Position. FileShare.Read still guards
        // external writers.
        var fileLock = new object();
        // The stream lives until this method exits. Task.WhenAll completes only after every chunk
        // task has finished, so no chunk is still reading when it is disposed.
        using var fileStream = new FileStream(
            fileHashes.FilePath,
            FileMode.Open,
            FileAccess.Read,
            FileShare.Read,
            bufferSize: 4096,
            useAsync: true);

        // Create upload tasks for each chunk
        for (int chunkIndex = 0; chunkIndex < totalChunks; chunkIndex++)
        {
            // A for-loop variable is shared by all closures, so without this copy the tasks could
            // see a later or final index.
            var currentChunkIndex = chunkIndex;
            var task = Task.Run(async () =>
            {
                // The wait sits before the try, so a cancelled wait never reaches the finally and
                // never releases a slot it did not take.
                await semaphore.WaitAsync(cancellationToken);
                try
                {
                    // The window is computed here only for its size, which drives byte progress.
                    var (start, size) = ChunkHelper.GetChunkWindow(currentChunkIndex, uploadOptions.ChunkSize, fileStream.Length);
                    await UploadChunkWithRetryAsync(fileStream, fileLock,
                        currentChunkIndex, totalChunks, fileHashes.RelativePath, fileId, uploadPath,
                        uploadOptions, extraHeaders, cancellationToken);

                    // Update progress thread-safely
                    lock (progressLock)
                    {
                        chunksCompleted++;
                        // Adds this chunk's window size rather than the configured chunk size, so
                        // byte progress follows the window the helper returns for this index.
                        // Chunks finish in any order, so the message counts completions, not chunk
                        // numbers.
                        bytesCompleted += size;

                        progress?.Report(new UploadProgress
                        {
                            FileName = fileHashes.FileName,
                            TotalBytes = fileHashes.FileSize,
                            BytesUploaded = bytesCompleted,
                            TotalChunks = totalChunks,
                            ChunksUploaded = chunksCompleted,
                            Stage = UploadStage.Uploading,
                            Message = $"Uploaded chunk {chunksCompleted}/{totalChunks}"
                        });
                    }
                }
                finally
                {
                    // Released in finally so a failed chunk frees its slot; otherwise queued
                    // chunks could wait forever.
                    semaphore.Release();
                }
            }, cancellationToken);

            // If any chunk throws, Task.WhenAll rethrows after all tasks end, and finalization and
            // the completion report are skipped.
            uploadTasks.Add(task);
        }

        // Wait for all chunks to complete
        await Task.WhenAll(uploadTasks);

        // Complete the file upload
        await FinalizeUploadAsync(fileHashes, fileId, completePath, revisionId, fileType, uploadOptions.Timeout, cancellationToken);

        // Report completion
        progress?.Report(new UploadProgress
        {
            FileName = fileHashes.FileName,
            TotalBytes = fileHashes.FileSize,
            BytesUploaded = fileHashes.FileSize,
            TotalChunks = totalChunks,
            ChunksUploaded = totalChunks,
            Stage = UploadStage.Completed,
            Message = "File upload completed"
        });

        stopwatch.Stop();

        _logger.LogInformation("Successfully uploaded file {FileName} using UpdateId: {FileId} in {Duration}",
            fileHashes.FileName, fileId, stopwatch.Elapsed);

        return UploadResult.CreateSuccess(fileHashes.FileName, totalChunks, fileHashes.FileSize, stopwatch.Elapsed);
    }

    private async Task UploadChunkWithRetryAsync(
        FileStream fileStream,
        object fileLock,
        int chunkIndex,
        int totalChunks,
        string relativeFilePath,
        string fileId,
        string uploadPath,
        ChunkUploadOptions uploadOptions,
        Dictionary<string, string> extraHeaders,
        CancellationToken cancellationToken)
    {
        var maxRetries = uploadOptions.RetryAttempts;
        var retryCount = 0;

        // With RetryAttempts of 3 there are up to four attempts, numbered retryCount 0 to 3.
        while (retryCount <= maxRetries)
        {
            try
            {
                // The window is recomputed on each attempt, so a retry re-reads the same byte
                // range from the shared stream.
                var (start, size) = ChunkHelper.GetChunkWindow(chunkIndex, uploadOptions.ChunkSize, fileStream.Length);
                await UploadChunkStreamingAsync(fileStream, fileLock,
                    start, size, chunkIndex, totalChunks, relativeFilePath, fileId, uploadPath,
                    uploadOptions.Timeout, extraHeaders, cancellationToken);

                // Upload successful, exit retry loop
                return;
            }
            catch (Exception ex) when (retryCount < maxRetries)
            {
                retryCount++;
                // Backoff doubles per retry: the first retry waits 2 seconds, the second 4 and the
                // third 8.
                var delay = TimeSpan.FromSeconds(Math.Pow(2, retryCount)); // Exponential backoff

                _logger.LogWarning(ex, "Failed to upload chunk {ChunkIndex}/{TotalChunks} for file {RelativeFilePath} (attempt {RetryCount}/{MaxRetries}). Retrying in {Delay}",
                    chunkIndex + 1, totalChunks, relativeFilePath, retryCount, maxRetries, delay);

                // The delay honours cancellation, so cancelling during backoff ends the chunk with
                // a cancellation exception.
                await Task.Delay(delay, cancellationToken);
            }
        }

        throw new InvalidOperationException($"Failed to upload chunk {chunkIndex + 1}/{totalChunks} for file {relativeFilePath} after {maxRetries} retries");
    }

    private async Task UploadChunkStreamingAsync(
        FileStream fileStream,
        object fileLock,
        long chunkStart,
        int chunkSize,
        int chunkIndex,
        int totalChunks,
        string relativeFilePath,
        string fileId,
        string uploadPath,
        TimeSpan timeout,
        Dictionary<string, string>? extraHeaders,
        CancellationToken cancellationToken)
    {
        var uploadUrl = UrlHelper.CombineUrl(_uploadBaseUrl, uploadPath);

        // Each attempt wraps a fresh view of the chunk's byte range, sharing the lock with the
        // other chunk tasks.
        using var chunkStream = new ReadOnlySubStream(fileStream, chunkStart, chunkSize, fileLock);
        using var content = new StreamContent(chunkStream, bufferSize: 81920);

        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
        // The exact byte count is declared up front from the window size, so the body must supply
        // exactly that many bytes.
        content.Headers.ContentLength = chunkSize;
        // Chunk numbers on the wire are 1-based: index 0 is sent as chunk 1 of totalChunks.
        content.Headers.Add("X-Chunk-id", (chunkIndex + 1).ToString());
        content.Headers.Add("X-Chunks-amount", totalChunks.ToString());
        content.Headers.Add("X-File-Id", fileId);
        content.Headers.Add("X-File-Name", relativeFilePath);

        if (extraHeaders != null)
        {
            foreach (var kvp in extraHeaders)
            {
                // Validation is skipped for the file-level headers, and a rejected name is ignored
                // instead of throwing.
                content.Headers.TryAddWithoutValidation(kvp.Key, kvp.Value);
            }
        }

        _logger.LogDebug("Uploading chunk {ChunkIndex}/{TotalChunks} for file {RelativeFilePath} to {UploadUrl} (streaming)",
            chunkIndex + 1, totalChunks, relativeFilePath, uploadUrl);

        using var request = new HttpRequestMessage(HttpMethod.Post, uploadUrl) { Content = content };

        // Each attempt gets its own timeout, so a retry starts with the full time budget again.
        using var timeoutCts = new CancellationTokenSource(timeout);
        using var combinedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token);

        using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, combinedCts.Token);
        await HttpHelper.ValidateResponseAsync(response, $"chunk {chunkIndex + 1}/{totalChunks} upload for file {relativeFilePath}", combinedCts.Token);

        _logger.LogDebug("Successfully uploaded chunk {ChunkIndex}/{TotalChunks} for file {RelativeFilePath}",
            chunkIndex + 1, totalChunks, relativeFilePath);
    }

    private async Task FinalizeUploadAsync(
        FileHashes fileHashes,
        string fileId,
        string completePath,
        int? revisionId,
        UpdateFileType? fileType,
        TimeSpan timeout,
        CancellationToken cancellationToken)
    {
        // The complete endpoint is a separate path on the same base URL and is called once, after
        // all chunks succeed.
        var completeUrl = UrlHelper.CombineUrl(_uploadBaseUrl, completePath);

        // Finalize request body per UploadController.FinalizeUpload contract.
        var finalizeBody = new Dictionary<string, object?>
        {
            ["updateId"] = Guid.TryParse(fileId, out var updateGuid) ? updateGuid : (object?)null,
            ["revisionId"] = revisionId!.Value,
            ["fileName"] = fileHashes.RelativePath,
            ["fileType"] = fileType.HasValue ? (int)fileType.Value : 0,
            ["sha1Hash"] = fileHashes.Sha1Hex,
            ["sha256Hash"] = fileHashes.Sha256Hex,
            ["scupDigest"] = fileHashes.ScupDigest,
            ["operationType"] = 1,
        };

        var json = System.Text.Json.JsonSerializer.Serialize(finalizeBody);
        var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

        _logger.LogDebug("Completing upload for file {RelativeFilePath} to {CompleteUrl}",
            fileHashes.RelativePath, completeUrl);

        // Finalization uses PUT, unlike the chunk and single-file uploads, which POST.
        using var request = new HttpRequestMessage(HttpMethod.Put, completeUrl) { Content = content };

        using var timeoutCts = new CancellationTokenSource(timeout);
        using var combinedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token);

        using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, combinedCts.Token);
        await HttpHelper.ValidateResponseAsync(response, $"upload completion for file {fileHashes.RelativePath}", combinedCts.Token);

        _logger.LogInformation("Successfully completed upload for file {RelativeFilePath}", fileHashes.RelativePath);
    }
}
