using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using velveren.appcatbroker.sdk.Constants;

namespace velveren.appcatbroker.sdk.Services;
/// <summary>
/// Uploads all files of one application concurrently and merges each file's progress into
/// application-wide totals.
/// </summary>
internal class FileUploadService : IFileUploadService
{
    private readonly IStorageUploadService _storageService;
    private readonly ILogger<FileUploadService> _logger;
    private readonly AppCatBrokerSdkConfig _sdkConfig;

    public FileUploadService(
        IStorageUploadService storageService,
        IOptions<AppCatBrokerSdkConfig> sdkOptions,
        ILogger<FileUploadService> logger)
    {
        _storageService = storageService ?? throw new ArgumentNullException(nameof(storageService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _sdkConfig = sdkOptions?.Value ?? new AppCatBrokerSdkConfig();
    }

    public async Task<IList<UploadResult>> UploadApplicationFilesAsync(
        IReadOnlyList<FileHashes> filesWithHashes,
        ApplicationCreationResponse applicationResponse,
        string mainFilePath,
        CompanyInfo company,
        ChunkUploadOptions? uploadOptions = null,
        IProgress<UploadProgress>? progress = null,
        CancellationToken cancellationToken = default)
    {
        // An empty list returns at once, before any progress is reported or services are called.
        if (filesWithHashes.Count == 0)
        {
            return new List<UploadResult>();
        }

        // Enforce server upload limits
        if (filesWithHashes.Count > SdkEnvironmentConstants.MaxFilesPerApplicationUpload)
        {
            _logger.LogWarning("The number of files exceeds the maximum allowed for application uploads. Please reduce the number of files.");
            throw new InvalidOperationException($"Cannot upload more than {SdkEnvironmentConstants.MaxFilesPerApplicationUpload} files per application.");
        }

        _logger.LogDebug("Uploading {FileCount} files for application {UpdateId}", filesWithHashes.Count, applicationResponse.UpdateId);
        
        var currentUploadOptions = uploadOptions ?? new ChunkUploadOptions();
        
        // Calculate total bytes across all files for overall progress tracking
        var totalFiles = filesWithHashes.Count;
        var totalBytesOverall = filesWithHashes.Sum(f => f.FileSize);
        var filesCompleted = 0;

        // Thread-safe progress tracking for aggregated reporting across concurrent uploads
        var progressLock = new object();
        // Keyed by file name, so files with the same name share one entry and their bytes are
        // counted once in the overall total.
        var fileByteProgress = new Dictionary<string, long>();

        // Initialize tracking for all files
        foreach (var file in filesWithHashes)
        {
            fileByteProgress[file.FileName] = 0L;
        }

        progress?.Report(new UploadProgress
        {
            Stage = UploadStage.Uploading,
            Message = $"Starting upload of {totalFiles} files...",
            TotalFiles = totalFiles,
            FilesProcessed = 0,
            TotalBytesOverall = totalBytesOverall,
            BytesUploadedOverall = 0
        });

        // Create semaphore to control concurrent uploads (limit to prevent overwhelming storage services)
        var uploadSemaphore = new SemaphoreSlim(Math.Min(currentUploadOptions.MaxFileConcurrency, filesWithHashes.Count));
        
        // Create single aggregated progress reporter for all files
        var wrappedProgress = progress != null ? new Progress<UploadProgress>(p =>
        {
            // Progress callbacks from concurrent uploads may overlap, so the per-file counters and
            // the Report call are kept under one lock.
            lock (progressLock)
            {
                // Update tracking for this specific file
                if (!string.IsNullOrEmpty(p.FileName) && fileByteProgress.ContainsKey(p.FileName))
                {
                    // Stores the latest bytes for this file instead of adding to it, so repeated
                    // reports for the same file do not inflate the total.
                    fileByteProgress[p.FileName] = p.BytesUploaded;
                }

                // Track file completions
                if (p.Stage == UploadStage.Completed)
                {
                    filesCompleted++;
                }

                // Calculate total bytes uploaded across all files
                var totalBytesUploaded = fileByteProgress.Values.Sum();

                // Create aggregated progress object that consolidates storage service progress
                // from all concurrent file uploads into a single unified progress view
                var aggregatedProgress = new UploadProgress
                {
                    FileName = p.FileName,
                    TotalBytes = p.TotalBytes,
                    BytesUploaded = p.BytesUploaded,
                    TotalFiles = totalFiles,
                    FilesProcessed = filesCompleted,
                    TotalBytesOverall = totalBytesOverall,
                    BytesUploadedOverall = totalBytesUploaded,
                    TotalChunks = p.TotalChunks,
                    ChunksUploaded = p.ChunksUploaded,
                    Stage = p.Stage,
                    Message = p.Message
                };

                progress.Report(aggregatedProgress);
            }
        }) : null;

        // Select is lazy; the tasks only start when Task.WhenAll enumerates them below.
        var uploadTasks = filesWithHashes.Select(async fileHashes =>
        {
            // Cancelling while waiting throws before the try, so Release only runs for slots
            // actually taken.
            await uploadSemaphore.WaitAsync(cancellationToken);
            try
            {
                // Only the file whose relative path matches mainFilePath, ignoring case, is sent
                // as the installation file; all others are extra files.
                var fileType = string.Equals(fileHashes.RelativePath, mainFilePath, StringComparison.OrdinalIgnoreCase)
                    ? UpdateFileType.Installation
                    : UpdateFileType.Extra;

                // Determine upload strategy based on file size
                var useChunkedUpload = fileHashes.FileSize > SdkEnvironmentConstants.MaxSingleFileUploadSize;
                var uploadPath = useChunkedUpload
                    ? applicationResponse.ChunkedFileUploadPath
                    : applicationResponse.FileUploadPath;

                var completePath = applicationResponse.FileCompleteUploadPath;

                // Storage service handles: chunk progress, block uploads, retries, hash verification
                // We just consume its progress updates and aggregate them at file/application level                    
                return await _storageService.UploadFileAsync(
                    applicationResponse.UpdateId.ToString(),
                    uploadPath,
                    completePath,
                    applicationResponse.RevisionId,
                    fileType,
                    fileHashes,
                    currentUploadOptions,
                    company,
                    wrappedProgress,
                    cancellationToken);
            }
            finally
            {
                uploadSemaphore.Release();
            }
        });

        // One failed upload faults the whole call, and the final progress report below is then
        // skipped.
        var results = await Task.WhenAll(uploadTasks);

        // Create overall upload completion
        progress?.Report(new UploadProgress
        {
            Stage = UploadStage.Uploading,
            Message = $"Completed upload of {totalFiles} files",
            TotalFiles = totalFiles,
            FilesProcessed = totalFiles,
            TotalBytesOverall = totalBytesOverall,
            BytesUploadedOverall = totalBytesOverall
        });

        return results.ToList();
    }
}
