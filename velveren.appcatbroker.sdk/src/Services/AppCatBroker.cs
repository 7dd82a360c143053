using Microsoft.Extensions.Logging;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Helpers;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Repositories;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace velveren.appcatbroker.sdk.Services;

/// <summary>
/// Application management service that orchestrates application lifecycle operations
/// </summary>
internal class AppCatBroker : IAppCatBroker
{
    private readonly ICompanyManagementService _companyManagementService;
    private readonly IApplicationRepository _applicationRepository;
    private readonly IFileUploadService _fileUploadService;
    private readonly IAppCatBrokerService _appCatService;
    private readonly IApplicationValidationService _validationService;
    private readonly ILogger<AppCatBroker> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="AppCatBroker"/> class
    /// </summary>
    /// <param name="companyManagementService">The company management service</param>
    /// <param name="applicationRepository">The application repository</param>
    /// <param name="fileUploadService">The file upload service</param>
    /// <param name="appCatService">The AppCatBroker service client</param>
    /// <param name="validationService">The application validation service</param>
    /// <param name="logger">The logger instance</param>
    /// <exception cref="ArgumentNullException">Thrown when any required parameter is null</exception>
    public AppCatBroker(
        ICompanyManagementService companyManagementService,
        IApplicationRepository applicationRepository,
        IFileUploadService fileUploadService,
        IAppCatBrokerService appCatService,
        IApplicationValidationService validationService,
        ILogger<AppCatBroker> logger)
    {
        _companyManagementService = companyManagementService ?? throw new ArgumentNullException(nameof(companyManagementService));
        _applicationRepository = applicationRepository ?? throw new ArgumentNullException(nameof(applicationRepository));
        _fileUploadService = fileUploadService ?? throw new ArgumentNullException(nameof(fileUploadService));
        _appCatService = appCatService ?? throw new ArgumentNullException(nameof(appCatService));
        _validationService = validationService ?? throw new ArgumentNullException(nameof(validationService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Retrieves available companies for the authenticated customer
    /// </summary>
    /// <param name="cancellationToken">Token to cancel the operation</param>
    /// <returns>Result containing available companies or error details</returns>
    public async Task<Result<IReadOnlyList<CompanyInfo>>> GetAvailableCompaniesAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            _logger.LogInformation("Retrieving available companies");

            var companies = await _companyManagementService.GetAvailableCompaniesAsync(cancellationToken);

            _logger.LogInformation("Successfully retrieved {Count} companies", companies.Count);

            return Result<IReadOnlyList<CompanyInfo>>.Success(companies);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to retrieve available companies");
            
            // Cancellation is turned into a failed Result with code OPERATION_CANCELLED instead of
            // being rethrown. Callers must check the error to tell a cancellation from a service
            // failure.
            var error = ex switch
            {
                HttpRequestException => Error.NetworkError("Failed to retrieve companies due to network error", ex),
                UnauthorizedAccessException => Error.AuthenticationError("Authentication failed while retrieving companies"),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED", "Operation was cancelled"),
                _ => Error.UnexpectedError("Failed to retrieve available companies", ex)
            };

            return Result<IReadOnlyList<CompanyInfo>>.Failure(error);
        }
    }

    /// <summary>
    /// Sets the selected company for subsequent operations
    /// </summary>
    /// <param name="selectedCompany">The company to select</param>
    /// <returns>Result indicating success or failure</returns>
    public async Task<Result> SetSelectedCompanyAsync(CompanyInfo selectedCompany)
    {
        try
        {
            ArgumentNullException.ThrowIfNull(selectedCompany);

            _logger.LogInformation("Setting selected company to {CompanyName}", selectedCompany.CompanyName);

            await _companyManagementService.SetSelectedCompanyAsync(selectedCompany);

            _logger.LogInformation("Successfully set selected company to {CompanyName}", selectedCompany.CompanyName);

            return Result.Success();
        }
        catch (Exception ex)
        {
            // selectedCompany may be null here, because ThrowIfNull is the exception being
            // handled. That is why the null-conditional is needed.
            _logger.LogError(ex, "Failed to set selected company to {CompanyName}", selectedCompany?.CompanyName);

            var error = ex switch
            {
                ArgumentNullException => Error.ValidationError("Selected company cannot be null"),
                HttpRequestException => Error.NetworkError("Failed to set selected company due to network error", ex),
                UnauthorizedAccessException => Error.AuthenticationError("Authentication failed while setting selected company"),
                _ => Error.UnexpectedError("Failed to set selected company", ex)
            };

            return Result.Failure(error);
        }
    }

    /// <summary>
    /// Gets the currently selected company
    /// </summary>
    /// <returns>Selected company information, or null if no company is selected</returns>
    public CompanyInfo? GetSelectedCompany()
    {
        return _companyManagementService.GetSelectedCompany();
    }

    /// <summary>
    /// Creates and uploads a new application in one unified operation
    /// </summary>
    /// <param name="metadata">Application metadata</param>
    /// <param name="uploadOptions">Chunk upload options for large file handling</param>
    /// <param name="progress">Progress reporting interface</param>
    /// <param name="cancellationToken">Token to cancel the operation</param>
    /// <returns>Result containing complete application data or error details</returns>
    public async Task<Result<ApplicationData>> CreateApplicationAsync(
        ApplicationMetadata metadata,
        ChunkUploadOptions? uploadOptions = null,
        IProgress<UploadProgress>? progress = null,
        CancellationToken cancellationToken = default)
    {
        try
        {
            // These checks throw inside the try block, so a null shows up as a ValidationError
            // naming the parameter rather than escaping to the caller. metadata?.DisplayName in
            // the catch covers the case where metadata itself is null.
            ArgumentNullException.ThrowIfNull(metadata);
            ArgumentNullException.ThrowIfNull(metadata.FolderPath);
            ArgumentNullException.ThrowIfNull(metadata.PrimaryInstallerFile);

            // Get selected company for API key
            var selectedCompany = _companyManagementService.GetSelectedCompany();
            if (selectedCompany == null)
            {
                return Result<ApplicationData>.Failure(
                    Error.ValidationError("No company selected. Please call SetSelectedCompanyAsync first."));
            }

            // Validate application metadata and files BEFORE starting operation
            var validationResult = await _validationService.ValidateForCreationAsync(metadata, selectedCompany, cancellationToken);
            if (validationResult.IsFailure)
            {
                return Result<ApplicationData>.Failure(validationResult.Error!);
            }

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            _logger.LogInformation("Starting application creation for {DisplayName}", metadata.DisplayName);

            // Use provided options or create default chunk upload options
            var currentUploadOptions = uploadOptions ?? new ChunkUploadOptions();

            // Compute file hashes BEFORE creating draft to avoid inconsistent state
            // Use already-validated file paths from validation result
            var filesWithHashes = await ComputeFileHashesAsync(metadata.FolderPath, validationResult.Value!.Files, currentUploadOptions.MaxHashingConcurrency, progress, cancellationToken);

            // Normalize main file path
            var normalizedMainFilePath = NormalizeMainFilePath(metadata.FolderPath, metadata.PrimaryInstallerFile);

            // Execute the complete workflow using Result chaining
            // This ensures no draft is left hanging if file upload fails
            var result = await (await _applicationRepository.CreateApplicationDraftAsync(selectedCompany, cancellationToken))
                .BindAsync(async draftResponse =>
                {
                    // Upload files in parallel FIRST (before committing to backend state)
                    var uploadResult = await ExecuteFileUploadAsync(filesWithHashes, normalizedMainFilePath, draftResponse,
                        selectedCompany, currentUploadOptions, progress, stopwatch, cancellationToken);

                    // When an upload fails, the created draft is left as it is, and nothing here
                    // deletes it.
                    if (uploadResult.IsFailure)
                    {
                        // Upload failed - return error, no draft to clean up (backend will expire it)
                        return Result<ApplicationData>.Failure(uploadResult.Error!);
                    }

                    // Upload succeeded - NOW build and submit the completion request
                    var completionRequestResult = await _applicationRepository.BuildApplicationCompletionRequestAsync(
                        metadata, filesWithHashes, selectedCompany, cancellationToken);

                    if (completionRequestResult.IsFailure)
                    {
                        return Result<ApplicationData>.Failure(completionRequestResult.Error!);
                    }

                    // The IDs come from the draft response, not from the metadata. These
                    // assignments must follow the build step, because they overwrite whatever the
                    // builder placed in these fields.
                    var completionRequest = completionRequestResult.Value!;
                    completionRequest.UpdateId = draftResponse.UpdateId;
                    completionRequest.ProductId = draftResponse.ProductId;
                    completionRequest.RevisionId = draftResponse.RevisionId;

                    progress?.Report(new UploadProgress
                    {
                        Stage = UploadStage.Finalizing, Message = "Finalizing application creation..."
                    });

                    var completeResult = await _applicationRepository.CompleteApplicationAsync(
                        completionRequest, selectedCompany, cancellationToken);

                    // On success the upload's ApplicationData is returned, not the completion
                    // response. The UpdateId and ProductId reported are therefore the ones from
                    // the draft.
                    return completeResult.IsSuccess ? uploadResult : Result<ApplicationData>.Failure(completeResult.Error!);
                });

            result.OnSuccess(data =>
                _logger.LogInformation(
                    "Successfully created and uploaded application {DisplayName}. UpdateId: {UpdateId}, Files: {FileCount}, Bytes: {TotalBytesUploaded}",
                    metadata.DisplayName, data.UpdateId, data.FilesUploaded, data.TotalBytesUploaded));

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to create and upload application {DisplayName}", metadata?.DisplayName);

            // Pattern order matters. FileNotFoundException and DirectoryNotFoundException both
            // derive from IOException, and they are matched before the general fallback.
            // OperationCanceledException also covers TaskCanceledException from cancelled HTTP
            // calls.
            var error = ex switch
            {
                ArgumentNullException argEx => Error.ValidationError($"Required parameter is null: {argEx.ParamName}"),
                DirectoryNotFoundException => Error.ValidationError("Application folder not found"),
                FileNotFoundException => Error.ValidationError("Main file or required files not found"),
                UnauthorizedAccessException => Error.AuthenticationError(
                    "Authentication failed during application creation"),
                HttpRequestException => Error.NetworkError("Network error during application creation", ex),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED",
                    "Application creation was cancelled"),
                _ => Error.UnexpectedError("Application creation failed", ex)
            };

            return Result<ApplicationData>.Failure(error);
        }
    }

    /// <summary>
    /// Updates and uploads a new application revision in one unified operation
    /// </summary>
    /// <param name="updateMetadata">Application update metadata</param>
    /// <param name="uploadOptions">Chunk upload options for large file handling</param>
    /// <param name="progress">Progress reporting interface</param>
    /// <param name="cancellationToken">Token to cancel the operation</param>
    /// <returns>Result containing complete application key data or error details</returns>
    public async Task<Result<ApplicationData>> UpdateApplicationAsync(
        ApplicationUpdateMetadata updateMetadata,
        ChunkUploadOptions? uploadOptions = null,
        IProgress<UploadProgress>? progress = null,
        CancellationToken cancellationToken = default)
    {
        try
        {
            ArgumentNullException.ThrowIfNull(updateMetadata);
            ArgumentNullException.ThrowIfNull(updateMetadata.FolderPath);
            ArgumentNullException.ThrowIfNull(updateMetadata.PrimaryInstallerFile);

            // Get selected company for API key
            var selectedCompany = _companyManagementService.GetSelectedCompany();
            if (selectedCompany == null)
            {
                return Result<ApplicationData>.Failure(
                    Error.ValidationError("No company selected. Please call SetSelectedCompanyAsync first."));
            }

            // Validate application metadata and files BEFORE starting operation
            var validationResult = await _validationService.ValidateForUpdateAsync(updateMetadata, selectedCompany, cancellationToken);
            if (validationResult.IsFailure)
            {
                return Result<ApplicationData>.Failure(validationResult.Error!);
            }

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            _logger.LogInformation("Starting application update for Product {ProductId}, Update {UpdateId}",
                updateMetadata.ProductId, updateMetadata.UpdateId);

            // Use provided options or create default chunk upload options
            var currentUploadOptions = uploadOptions ?? new ChunkUploadOptions();

            // Compute file hashes BEFORE creating draft to avoid inconsistent state
            // Use already-validated file paths from validation result
            var filesWithHashes = await ComputeFileHashesAsync(
                updateMetadata.FolderPath, validationResult.Value!.Files,
                currentUploadOptions.MaxHashingConcurrency, progress, cancellationToken);

            // Normalize main file path
            var normalizedMainFilePath = NormalizeMainFilePath(updateMetadata.FolderPath, updateMetadata.PrimaryInstallerFile);

            // Execute the complete workflow using Result chaining
            // This ensures no draft is left hanging if file upload fails
            var draftRequest = new ApplicationUpdateDraftRequest
            {
                ProductId = updateMetadata.ProductId,
                UpdateId = updateMetadata.UpdateId
            };

            // The draft is asked for using the caller's ProductId and UpdateId. The completion
            // request is then given the IDs that the draft returns, which may differ from the ones
            // asked for.
            var result = await (await _applicationRepository.CreateUpdateDraftAsync(draftRequest, selectedCompany, cancellationToken))
                .BindAsync(async draftResponse =>
                {
                    // Upload files in parallel FIRST (before committing to backend state)
                    var uploadResult = await ExecuteFileUploadAsync(filesWithHashes, normalizedMainFilePath,
                        draftResponse, selectedCompany, currentUploadOptions, progress, stopwatch, cancellationToken);

                    if (uploadResult.IsFailure)
                    {
                        // Upload failed - return error, no draft to clean up (backend will expire it)
                        return Result<ApplicationData>.Failure(uploadResult.Error!);
                    }

                    // Upload succeeded - NOW build and submit the completion request
                    var completionRequestResult = await _applicationRepository.BuildUpdateCompletionRequestAsync(
                        updateMetadata, filesWithHashes, cancellationToken);

                    if (completionRequestResult.IsFailure)
                    {
                        return Result<ApplicationData>.Failure(completionRequestResult.Error!);
                    }

                    var completionRequest = completionRequestResult.Value!;
                    completionRequest.UpdateId = draftResponse.UpdateId;
                    completionRequest.ProductId = draftResponse.ProductId;
                    completionRequest.RevisionId = draftResponse.RevisionId;

                    // This message says "creation" even on the update path. Callers that key off
                    // Stage are not affected.
                    progress?.Report(new UploadProgress
                    {
                        Stage = UploadStage.Finalizing, Message = "Finalizing application creation..."
                    });

                    var completeResult = await _applicationRepository.CompleteUpdateAsync(
                        completionRequest, selectedCompany, cancellationToken);

                    return completeResult.IsSuccess ? uploadResult : Result<ApplicationData>.Failure(completeResult.Error!);
                });

            result.OnSuccess(data =>
                _logger.LogInformation(
                    "Successfully updated and uploaded application. UpdateId: {UpdateId}, Files: {FileCount}, Bytes: {TotalBytesUploaded}",
                    data.UpdateId, data.FilesUploaded, data.TotalBytesUploaded));

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to update and upload application Product {ProductId}, Update {UpdateId}",
                updateMetadata?.ProductId, updateMetadata?.UpdateId);

            var error = ex switch
            {
                ArgumentNullException argEx => Error.ValidationError(
                    $"Required parameter is null: {argEx.ParamName}"),
                DirectoryNotFoundException => Error.ValidationError("Application folder not found"),
                FileNotFoundException => Error.ValidationError("Main file or required files not found"),
                UnauthorizedAccessException => Error.AuthenticationError(
                    "Authentication failed during application update"),
                HttpRequestException => Error.NetworkError("Network error during application update", ex),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED",
                    "Application update was cancelled"),
                _ => Error.UnexpectedError("Application update failed", ex)
            };

            return Result<ApplicationData>.Failure(error);
        }
    }

    /// <summary>
    /// Computes file hashes in parallel with progress reporting
    /// </summary>
    private async Task<IReadOnlyList<FileHashes>> ComputeFileHashesAsync(
        string folderPath, List<string> files, int maxConcurrency,
        IProgress<UploadProgress>? progress, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Computing hashes for {FileCount} files in parallel", files.Count);

        // Ensure folder path is normalized for relative path calculation
        var normalizedFolderPath = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        // Create semaphore to control concurrency
        var semaphore = new SemaphoreSlim(maxConcurrency);

        var totalFiles = files.Count;
        var fileInfos = files.Select(f => new FileInfo(Path.GetFullPath(f))).ToList();
        // Every file is sized here before hashing starts, so the total is fixed for the whole run.
        // A file missing at this point throws FileNotFoundException, and the caller maps that to a
        // validation error.
        var totalBytesOverall = fileInfos.Sum(f => f.Length);
        var completedCount = 0;
        var bytesProcessed = 0L;
        var progressLock = new object();

        // Report initial hashing progress
        progress?.Report(new UploadProgress
        {
            Stage = UploadStage.ComputingHashes,
            Message = $"Computing hashes for {totalFiles} files...",
            TotalFiles = totalFiles,
            FilesProcessed = 0,
            TotalBytesOverall = totalBytesOverall,
            BytesUploadedOverall = 0
        });

        // Each file waits on the semaphore before it is opened, so at most maxConcurrency hashes
        // run at once. A token cancelled while waiting throws before the try block, so Release is
        // only called for slots that were actually taken. With maxConcurrency 4 and 10 files, six
        // tasks wait until earlier ones finish.
        var hashTasks = fileInfos.Select(async (fileInfo, index) =>
        {
            // Wait for semaphore BEFORE acquiring memory
            await semaphore.WaitAsync(cancellationToken);

            try
            {
                var fullFilePath = fileInfo.FullName;
                // Relative paths always use forward slashes whatever the host separator is, so
                // "sub\\setup.exe" on Windows is sent as "sub/setup.exe". The main-file path is
                // written the same way in NormalizeMainFilePath.
                var relativePath = Path.GetRelativePath(normalizedFolderPath, fullFilePath).Replace('\\', '/');

                // Compute both hashes
                var (sha1, sha256) = await FileHelper.ComputeFileHashesAsync(fullFilePath, cancellationToken);

                var fileHashes = FileHashes.Create(fullFilePath, relativePath, fileInfo.Length, sha1, sha256);

                // Report progress with deterministic byte tracking
                lock (progressLock)
                {
                    completedCount++;
                    bytesProcessed += fileInfo.Length;
                    progress?.Report(new UploadProgress
                    {
                        FileName = fileHashes.FileName,
                        Stage = UploadStage.ComputingHashes,
                        Message = $"Computed hash for {fileHashes.FileName} ({completedCount}/{totalFiles})",
                        TotalFiles = totalFiles,
                        FilesProcessed = completedCount,
                        TotalBytesOverall = totalBytesOverall,
                        BytesUploadedOverall = bytesProcessed
                    });
                }

                return fileHashes;
            }
            finally
            {
                semaphore.Release();
            }
        });

        // WhenAll keeps input order, so the result lines up with the validated file list. If any
        // file fails, the first exception is rethrown after every task ends, and no partial list
        // comes back.
        var results = await Task.WhenAll(hashTasks);

        _logger.LogDebug("Completed computing hashes for {FileCount} files", results.Length);

        return results;
    }

    /// <summary>
    /// Normalizes the main file path by converting absolute paths to relative and normalizing separators
    /// </summary>
    /// <param name="folderPath">The folder path to use as the base for relative path calculation</param>
    /// <param name="primaryInstallerFile">The primary installer file path (absolute or relative)</param>
    /// <returns>A normalized relative path using forward slashes</returns>
    private static string NormalizeMainFilePath(string folderPath, string primaryInstallerFile)
    {
        // The folder is only trimmed here, not made absolute. For a relative folder,
        // GetRelativePath resolves both paths against the current directory. A rooted
        // primaryInstallerFile outside the folder gives a path that starts with "..".
        var normalizedFolderPath = folderPath.TrimEnd('/', '\\');

        // If mainFilePath is absolute, convert to relative
        var resolvedMainFilePath = Path.IsPathRooted(primaryInstallerFile)
            ? primaryInstallerFile
            : Path.Combine(normalizedFolderPath, primaryInstallerFile);

        // Example: folder "C:/app/" and file "bin\\setup.exe" give "bin/setup.exe". If the file is
        // given as "C:/app/bin/setup.exe", the result is the same.
        return Path.GetRelativePath(normalizedFolderPath, resolvedMainFilePath).Replace('\\', '/');
    }

    private async Task<Result<ApplicationData>> ExecuteFileUploadAsync(
        IReadOnlyList<FileHashes> filesWithHashes,
        string normalizedMainFilePath,
        ApplicationCreationResponse creationResponse,
        CompanyInfo selectedCompany,
        ChunkUploadOptions? uploadOptions,
        IProgress<UploadProgress>? progress,
        System.Diagnostics.Stopwatch stopwatch,
        CancellationToken cancellationToken)
    {
        try
        {
            // Upload files with hashes
            var uploadResults = await _fileUploadService.UploadApplicationFilesAsync(
                filesWithHashes, creationResponse,
                normalizedMainFilePath, selectedCompany, uploadOptions, progress, cancellationToken);

            var successfulUploads = uploadResults.Where(r => r.Success).ToList();
            var totalFiles = uploadResults.Count;
            var totalBytes = successfulUploads.Sum(r => r.TotalBytes);

            _logger.LogDebug("Uploaded {SuccessCount}/{TotalCount} files, {TotalBytes} bytes", successfulUploads.Count,
                totalFiles, totalBytes);

            // The stopwatch is stopped whether the upload succeeds or fails. The Duration it gives
            // therefore covers hashing, draft creation and upload, but not building the completion
            // request or finalizing.
            stopwatch.Stop();

            // Check if all uploads succeeded
            if (successfulUploads.Count == totalFiles)
            {
                var applicationData = new ApplicationData
                {
                    UpdateId = creationResponse.UpdateId,
                    ProductId = creationResponse.ProductId,
                    FilesUploaded = totalFiles,
                    TotalBytesUploaded = totalBytes,
                    Duration = stopwatch.Elapsed
                };

                return Result<ApplicationData>.Success(applicationData);
            }

            // Partial failure
            var failedUploads = uploadResults.Where(r => !r.Success).ToList();
            // Only the first failure message is shown in the error. The full count of failures
            // appears only as the success ratio in the log and in the message.
            var firstError = failedUploads.FirstOrDefault()?.ErrorMessage ?? "Unknown upload error";

            _logger.LogWarning(
                "Application operation partially failed. {SuccessCount}/{TotalCount} files uploaded. First error: {Error}",
                successfulUploads.Count, totalFiles, firstError);

            var error = Error.UnexpectedError(
                $"Upload partially failed: {successfulUploads.Count}/{totalFiles} files uploaded. First error: {firstError}");

            return Result<ApplicationData>.Failure(error);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "File upload operation failed");

            var error = ex switch
            {
                HttpRequestException => Error.NetworkError("Network error during file upload", ex),
                UnauthorizedAccessException => Error.AuthenticationError(
                    "Authentication failed during file upload"),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED",
                    "File upload was cancelled"),
                _ => Error.UnexpectedError("File upload failed", ex)
            };

            return Result<ApplicationData>.Failure(error);
        }
    }

    /// <summary>
    /// Checks if the AppCatBroker service is healthy and accessible
    /// </summary>
    /// <param name="cancellationToken">Token to cancel the operation</param>
    /// <returns>Result indicating whether the service is healthy or error details</returns>
    public async Task<Result<bool>> IsServiceHealthyAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // The health check never returns a failed Result. No selected company, a failed probe
            // and any exception all come back as Success(false), so callers only need to read the
            // value.
            var selectedCompany = _companyManagementService.GetSelectedCompany();
            if (selectedCompany == null)
            {
                _logger.LogWarning("No company selected for health check");
                return Result<bool>.Success(false); // Not healthy without a company selected
            }

            _logger.LogDebug("Checking service health for company {CompanyName}", selectedCompany.CompanyName);

            var healthResult = await _appCatService.IsServiceHealthyAsync(selectedCompany, cancellationToken);
            
            return healthResult.Match(
                onSuccess: isHealthy =>
                {
                    _logger.LogDebug("Service health check result: {IsHealthy}", isHealthy);
                    return Result<bool>.Success(isHealthy);
                },
                onFailure: error =>
                {
                    _logger.LogWarning("Service health check failed: {Error}", error.Message);
                    return Result<bool>.Success(false); // Treat errors as unhealthy
                });
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Service health check failed");
            return Result<bool>.Success(false); // Treat exceptions as unhealthy
        }
    }

    /// <summary>
    /// Clears the current authentication context and selected company
    /// </summary>
    /// <returns>Result indicating success or failure</returns>
    public async Task<Result> ClearAuthenticationAsync()
    {
        try
        {
            _logger.LogInformation("Clearing authentication and selected company");

            // Only the selected company is cleared through the company service, and no other state
            // is touched in this class. Later calls that need a company return the "No company
            // selected" validation error until a company is set again.
            await _companyManagementService.ClearSelectedCompanyAsync();

            _logger.LogInformation("Authentication cleared successfully");

            return Result.Success();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to clear authentication");

            var error = Error.UnexpectedError("Failed to clear authentication", ex);
            return Result.Failure(error);
        }
    }

    /// <summary>
    /// Searches for applications based on the provided criteria
    /// </summary>
    /// <param name="filterRequest">Filter criteria for searching applications</param>
    /// <param name="cancellationToken">Token to cancel the operation</param>
    /// <returns>Result containing search results or error details</returns>
    public async Task<Result<ProductFilterResponse>> SearchApplicationsAsync(ProductFilterRequest filterRequest, CancellationToken cancellationToken = default)
    {
        try
        {
            ArgumentNullException.ThrowIfNull(filterRequest);

            var selectedCompany = _companyManagementService.GetSelectedCompany();
            if (selectedCompany == null)
            {
                return Result<ProductFilterResponse>.Failure(
                    Error.ValidationError("No company selected. Please call SetSelectedCompanyAsync first."));
            }

            _logger.LogDebug("Searching applications with filter: {SearchTerm}", filterRequest.DisplayNameSearchString);

            var searchResult = await _appCatService.SearchApplicationsAsync(filterRequest, selectedCompany, cancellationToken);

            // OnSuccess only logs here, and the service's Result is passed back unchanged,
            // including any failure.
            return searchResult.OnSuccess(response =>
                _logger.LogDebug("Search returned {Count} applications", response.Products?.Count ?? 0));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to search applications");

            var error = ex switch
            {
                ArgumentNullException => Error.ValidationError("Filter request cannot be null"),
                HttpRequestException => Error.NetworkError("Network error during application search", ex),
                UnauthorizedAccessException => Error.AuthenticationError("Authentication failed during application search"),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED", "Application search was cancelled"),
                _ => Error.UnexpectedError("Application search failed", ex)
            };

            return Result<ProductFilterResponse>.Failure(error);
        }
    }

    /// <summary>
    /// Gets detailed information about a specific application
    /// </summary>
    /// <param name="productId">The product ID to retrieve</param>
    /// <param name="cancellationToken">Token to cancel the operation</param>
    /// <returns>Result containing application details or error details</returns>
    public async Task<Result<ProductDto>> GetApplicationDetailsAsync(Guid productId, CancellationToken cancellationToken = default)
    {
        try
        {
            // An empty Guid is rejected before the company lookup, so it fails even when no
            // company is selected. A Guid can never be null, so the ArgumentNullException case
            // below is not reached from this method's own checks.
            if (productId == Guid.Empty)
            {
                return Result<ProductDto>.Failure(
                    Error.ValidationError("Product ID cannot be empty"));
            }

            var selectedCompany = _companyManagementService.GetSelectedCompany();
            if (selectedCompany == null)
            {
                return Result<ProductDto>.Failure(
                    Error.ValidationError("No company selected. Please call SetSelectedCompanyAsync first."));
            }

            _logger.LogDebug("Retrieving application details for Product ID: {ProductId}", productId);

            var detailsResult = await _appCatService.GetApplicationDetailsAsync(productId, selectedCompany, cancellationToken);

            return detailsResult.OnSuccess(product =>
                _logger.LogDebug("Retrieved details for application: {ProductName}", product?.DisplayName));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to retrieve application details for Product ID: {ProductId}", productId);

            var error = ex switch
            {
                ArgumentNullException => Error.ValidationError("Product ID cannot be null"),
                HttpRequestException => Error.NetworkError("Network error during application details retrieval", ex),
                UnauthorizedAccessException => Error.AuthenticationError("Authentication failed during application details retrieval"),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED", "Application details retrieval was cancelled"),
                _ => Error.UnexpectedError("Application details retrieval failed", ex)
            };

            return Result<ProductDto>.Failure(error);
        }
    }
}
