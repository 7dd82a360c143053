/*
 * Wraps the app catalog broker service so that each call returns a Result instead of throwing.
 * Every exception is logged and mapped: UnauthorizedAccessException becomes an authentication
 * error and anything else an unexpected error. Alongside these pass-through calls, the class
 * builds the ApplicationCompletionRequest that CompleteApplicationAsync and CompleteUpdateAsync
 * take. It builds it either from full application metadata, with an optional icon upload through
 * the storage service, or from the smaller update metadata. Both builders end in one shared
 * helper, which turns the precomputed file hashes into file entries and flags the primary
 * installer among them.
 */
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Services;
using Microsoft.Extensions.Logging;

namespace velveren.appcatbroker.sdk.Repositories;

/// <summary>
/// Repository implementation for application upload operations
/// </summary>
internal class ApplicationRepository : IApplicationRepository
{
    /// <summary>
    /// Service for draft, completion and customer calls; the storage service below is used only for
    /// the icon upload.
    /// </summary>
    private readonly IAppCatBrokerService _appCatService;
    private readonly IStorageStoreService _storeService;
    private readonly ILogger<ApplicationRepository> _logger;

    /// <summary>
    /// Null dependencies are rejected here, so no method below has to guard against them.
    /// </summary>
    public ApplicationRepository(
        IAppCatBrokerService appCatService,
        IStorageStoreService storeService,
        ILogger<ApplicationRepository> logger)
    {
        _appCatService = appCatService ?? throw new ArgumentNullException(nameof(appCatService));
        _storeService = storeService ?? throw new ArgumentNullException(nameof(storeService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task<Result<CustomerInfoDto>> GetCustomerInfoAsync(
        CompanyInfo company, 
        CancellationToken cancellationToken = default)
    {
        // Each pass-through method uses the same shape. A failed Result from the service is
        // returned unchanged and not logged here; only thrown exceptions reach the catch.
        try
        {
            _logger.LogDebug("Retrieving customer info");
            // The call is awaited inside the try so that an exception from the asynchronous part
            // is also caught; returning the task without awaiting would let it escape the catch.
            return await _appCatService.GetCustomerInfoAsync(company, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to retrieve customer info");
            // The first matching arm wins. For example, an UnauthorizedAccessException gives an
            // authentication error without the exception attached, while an HttpRequestException
            // falls to the default arm, which keeps the exception in the error.
            var error = ex switch
            {
                UnauthorizedAccessException => Error.AuthenticationError("Access denied during customer info retrieval"),
                _ => Error.UnexpectedError("Failed to retrieve customer info", ex)
            };
            return Result<CustomerInfoDto>.Failure(error);
        }
    }

    public async Task<Result<ApplicationCreationResponse>> CreateApplicationDraftAsync(
        CompanyInfo company, 
        CancellationToken cancellationToken = default)
    {

        try
        {
            _logger.LogDebug("Creating application draft");
            // Only the company is sent; no metadata is needed to open a new application draft.
            return await _appCatService.CreateApplicationDraftAsync(company, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to create application draft");
            var error = ex switch
            {
                UnauthorizedAccessException => Error.AuthenticationError("Access denied during application draft creation"),
                _ => Error.UnexpectedError("Failed to create application draft", ex)
            };
            return Result<ApplicationCreationResponse>.Failure(error);
        }
    }

    public async Task<Result<ApplicationCreationResponse>> CreateUpdateDraftAsync(
        ApplicationUpdateDraftRequest request, 
        CompanyInfo company, 
        CancellationToken cancellationToken = default)
    {

        try
        {
            _logger.LogDebug("Creating update draft for product {ProductId}", request.ProductId);
            // The request is forwarded as given; ProductId is read here only for the log messages.
            return await _appCatService.CreateUpdateDraftAsync(request, company, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to create update draft for product {ProductId}", request.ProductId);
            var error = ex switch
            {
                UnauthorizedAccessException => Error.AuthenticationError("Access denied during update draft creation"),
                _ => Error.UnexpectedError("Failed to create update draft", ex)
            };
            return Result<ApplicationCreationResponse>.Failure(error);
        }
    }

    public async Task<Result<ApplicationCreationResponse>> CompleteApplicationAsync(
        ApplicationCompletionRequest completionRequest, 
        CompanyInfo company, 
        CancellationToken cancellationToken = default)
    {

        try
        {
            _logger.LogDebug("Completing application creation for update {UpdateId}", completionRequest.UpdateId);
            // Both completion methods take the same request type, as produced by the builders
            // below; only the service call and the messages differ.
            return await _appCatService.CompleteApplicationAsync(completionRequest, company, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to complete application creation for update {UpdateId}", completionRequest.UpdateId);
            var error = ex switch
            {
                UnauthorizedAccessException => Error.AuthenticationError("Access denied during application completion"),
                _ => Error.UnexpectedError("Failed to complete application creation", ex)
            };
            return Result<ApplicationCreationResponse>.Failure(error);
        }
    }

    public async Task<Result<ApplicationCreationResponse>> CompleteUpdateAsync(
        ApplicationCompletionRequest completionRequest, 
        CompanyInfo company, 
        CancellationToken cancellationToken = default)
    {

        try
        {
            _logger.LogDebug("Completing application update for update {UpdateId}", completionRequest.UpdateId);
            return await _appCatService.CompleteUpdateAsync(completionRequest, company, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to complete application update for update {UpdateId}", completionRequest.UpdateId);
            var error = ex switch
            {
                UnauthorizedAccessException => Error.AuthenticationError("Access denied during application update completion"),
                _ => Error.UnexpectedError("Failed to complete application update", ex)
            };
            return Result<ApplicationCreationResponse>.Failure(error);
        }
    }

    public async Task<Result<ApplicationCompletionRequest>> BuildApplicationCompletionRequestAsync(
        ApplicationMetadata metadata, 
        IReadOnlyList<FileHashes> filesWithHashes, 
        CompanyInfo company,
        CancellationToken cancellationToken)
    {
        try
        {
            // Directory.Exists returns false for a null or empty path as well, so a missing folder
            // fails validation before any icon upload is attempted.
            if (!Directory.Exists(metadata.FolderPath))
            {
                return Result<ApplicationCompletionRequest>.Failure(
                    Error.ValidationError($"Folder does not exist: {metadata.FolderPath}"));
            }

            // Architecture is always set to Target64Bit whatever the metadata says; the metadata's
            // own architecture goes into RequirementArchitecture. A null ConflictingProcesses
            // becomes an empty collection.
            var applicationRequest = new ApplicationCompletionRequest
            {
                DisplayName = metadata.DisplayName,
                Description = metadata.Description,
                Publisher = metadata.Publisher,
                Architecture = SqlSearchTarget.Target64Bit,
                RequirementArchitecture = metadata.Architecture,
                Language = metadata.Language,
                InstallContext = metadata.InstallContext,
                CmdArguments = metadata.CmdArguments,
                SilentUninstallArg = metadata.SilentUninstallArg,
                ConflictingProcesses = metadata.ConflictingProcesses ?? [],
                DocumentationURL = metadata.DocumentationUrl,
                Notes = metadata.Notes,
                ArpDisplayNameMatch = metadata.ArpDisplayNameMatch,
                ArpVersionMatch = metadata.ArpVersionMatch,
                MsiProductCode = metadata.MsiProductCode,
                FolderPath = metadata.FolderPath,
                PrimaryInstallerFile = metadata.PrimaryInstallerFile,
                InformationURL = metadata.InformationalUrl,
                PrivacyURL = metadata.PrivacyUrl,
                Developer = metadata.Developer,
                IntuneNotes = metadata.IntuneNotes,
                Owner = metadata.Owner,
            };

            // Upload icon if provided
            if (!string.IsNullOrWhiteSpace(metadata.IconPath) && File.Exists(metadata.IconPath))
            {
                // The icon is optional. A failed result or an exception from the upload is only
                // logged as a warning and IconUrl stays unset, so the completion request is still
                // built without an icon; a cancellation stops the build below.
                try
                {
                    var iconResult = await _storeService.UploadIconAsync(metadata.IconPath, company, cancellationToken);
                    // On success, IconUrl receives the key returned by the upload; on failure it
                    // stays unset.
                    iconResult.OnSuccess(iconKey =>
                    {
                        applicationRequest.IconUrl = iconKey;
                        _logger.LogDebug("Uploaded icon and set IconUrl to {Key}", iconKey);
                    }).OnFailure(error => _logger.LogWarning("Icon upload failed: {Error}. Proceeding without icon", error.Message));
                }
                catch (Exception iconEx)
                {
                    _logger.LogWarning(iconEx, "Icon upload failed, proceeding without icon");
                }
                // The catch above also swallows OperationCanceledException, so cancellation is
                // checked again here. Otherwise a cancelled upload would look like a missing icon
                // and the build would go on.
                cancellationToken.ThrowIfCancellationRequested();
            }

            // The helper's Result is returned as is, including its validation failure when the
            // primary installer is not among the hashed files.
            return PopulateFilesFromHashes(
                applicationRequest,
                filesWithHashes,
                metadata.FolderPath,
                metadata.PrimaryInstallerFile);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to build application completion request");
            // Cancellation during the icon upload surfaces here as OperationCanceledException once
            // the icon step has logged it.
            var error = ex switch
            {
                DirectoryNotFoundException => Error.ValidationError("Application folder not found"),
                UnauthorizedAccessException => Error.AuthenticationError("Access denied while building application request"),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED", "Operation was cancelled"),
                _ => Error.UnexpectedError("Failed to build application completion request", ex)
            };
            return Result<ApplicationCompletionRequest>.Failure(error);
        }
    }

    /// <summary>
    /// Builds the request synchronously and wraps the result in a completed task. Only installer
    /// detection, command line and folder fields are copied from the update metadata. Display
    /// fields such as name, publisher and icon stay unset, and the folder is not checked for
    /// existence here.
    /// </summary>
    public Task<Result<ApplicationCompletionRequest>> BuildUpdateCompletionRequestAsync(
        ApplicationUpdateMetadata updateMetadata, 
        IReadOnlyList<FileHashes> filesWithHashes,
        CancellationToken cancellationToken)
    {
        try
        {
            var updateRequest = new ApplicationCompletionRequest
            {
                ArpDisplayNameMatch = updateMetadata.ArpDisplayNameMatch,
                ArpVersionMatch = updateMetadata.ArpVersionMatch,
                MsiProductCode = updateMetadata.MsiProductCode,
                CmdArguments = updateMetadata.CmdArguments,
                FolderPath = updateMetadata.FolderPath,
                PrimaryInstallerFile = updateMetadata.PrimaryInstallerFile,
                SilentUninstallArg = updateMetadata.SilentUninstallArg,
                ConflictingProcesses = updateMetadata.ConflictingProcesses ?? [],
            };

            // Exceptions the helper throws synchronously, such as a null FolderPath reaching
            // TrimEnd, are caught below and returned as a failed Result inside a completed task
            // rather than as a faulted task.
            return Task.FromResult(PopulateFilesFromHashes(
                updateRequest,
                filesWithHashes,
                updateMetadata.FolderPath,
                updateMetadata.PrimaryInstallerFile));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to build update completion request");
            var error = ex switch
            {
                DirectoryNotFoundException => Error.ValidationError("Application folder not found"),
                UnauthorizedAccessException => Error.AuthenticationError("Access denied while building update request"),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED", "Operation was cancelled"),
                _ => Error.UnexpectedError("Failed to build update completion request", ex)
            };
            // Same error mapping as the full builder, so both builders report failures alike.
            return Task.FromResult(Result<ApplicationCompletionRequest>.Failure(error));
        }
    }

    /// <summary>
    /// Marks every listed file as Extra and then flags exactly one as Installation: the first file
    /// whose relative path equals the normalized primary installer path, compared ignoring case. If
    /// no file matches, the request fails and is not returned, even though Files and
    /// PrimaryInstallerFile on the passed-in object have already been overwritten.
    /// </summary>
    private Result<ApplicationCompletionRequest> PopulateFilesFromHashes(
        ApplicationCompletionRequest applicationRequest,
        IReadOnlyList<FileHashes> filesWithHashes,
        string folderPath,
        string primaryInstallerFile)
    {
        // Trailing separators are removed so that a folder given with or without a final slash
        // yields the same relative paths.
        var normalizedFolderPath = folderPath.TrimEnd('/', '\\');

        // Convert FileHashes to ApplicationFileDto
        var applicationFiles = filesWithHashes.Select(fh => new ApplicationFileDto
        {
            FileName = fh.RelativePath,
            FileSize = fh.FileSize,
            FileType = UpdateFileType.Extra, // Default to Extra, will be updated below for main file
            Sha1Hash = fh.Sha1Hex,
            Sha256Hash = fh.Sha256Hex
        }).ToList();

        // Files is assigned the list before the main file is flagged. The entry found below is an
        // object in this same list, so changing its FileType also changes Files.
        applicationRequest.Files = applicationFiles;

        // Calculate normalized main file path relative to folder (forward slashes)
        var normalizedPath = primaryInstallerFile;
        // Both branches reduce the installer to a path relative to the folder. For example, with
        // folder C:\apps\tool, a rooted C:\apps\tool\bin\setup.exe becomes bin\setup.exe. A rooted
        // path outside the folder becomes a path starting with .. and will match no file.
        if (Path.IsPathRooted(normalizedPath))
        {
            normalizedPath = Path.GetRelativePath(normalizedFolderPath, normalizedPath);
        }
        else
        {
            // For a relative installer path, combining it with the folder and relativizing it
            // again resolves segments such as sub\..\setup.exe down to setup.exe.
            var combinedPath = Path.Combine(normalizedFolderPath, normalizedPath);
            normalizedPath = Path.GetRelativePath(normalizedFolderPath, combinedPath);
        }
        // The match below succeeds only when each FileHashes.RelativePath is written in this same
        // forward-slash form.
        var normalizedMainFilePath = normalizedPath.Replace('\\', '/');
        applicationRequest.PrimaryInstallerFile = normalizedMainFilePath;

        // Update the main file type using the normalized path
        var mainFileDto = applicationRequest.Files.FirstOrDefault(f =>
            string.Equals(f.FileName, normalizedMainFilePath, StringComparison.OrdinalIgnoreCase));

        if (mainFileDto != null)
        {
            mainFileDto.FileType = UpdateFileType.Installation;
        }
        else
        {
            return Result<ApplicationCompletionRequest>.Failure(
                Error.ValidationError($"Main file specified does not exist in folder: {normalizedMainFilePath}"));
        }

        // Both the count and the main file name are logged only after a match, so this line never
        // reports a request that failed validation.
        _logger.LogDebug("Built metadata for {FileCount} files, main file: {MainFile}",
            applicationFiles.Count, normalizedMainFilePath);

        return Result<ApplicationCompletionRequest>.Success(applicationRequest);
    }
}
