/*
 * Runs the checks that must pass before an application is created or updated, and returns the
 * folder's file list and total byte size on success. Both entry points first scan the folder
 * locally, then make one server check: a duplicate-name search for creation, or an installer-type
 * comparison for updates. Customer limits are checked last. Each step returns a Result and the
 * first failure is passed straight back, so later server calls are skipped. Both paths share
 * ValidateCustomerLimitsAsync, with flags choosing the update wording and whether the application
 * count applies.
 */
using Microsoft.Extensions.Logging;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Helpers;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace velveren.appcatbroker.sdk.Services;

internal sealed class ApplicationValidationService : IApplicationValidationService
{
    private readonly IAppCatBrokerService _appCatService;
    private readonly ILogger<ApplicationValidationService> _logger;

    public ApplicationValidationService(
        IAppCatBrokerService appCatService,
        ILogger<ApplicationValidationService> logger)
    {
        _appCatService = appCatService ?? throw new ArgumentNullException(nameof(appCatService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Null arguments throw instead of returning a Failure. Because the folder is checked first, an
    /// empty or oversized folder fails without any server call.
    /// </summary>
    public async Task<Result<ApplicationValidationResult>> ValidateForCreationAsync(
        ApplicationMetadata metadata,
        CompanyInfo selectedCompany,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(metadata, nameof(metadata));
        ArgumentNullException.ThrowIfNull(selectedCompany, nameof(selectedCompany));

        // Validate files in folder
        var fileValidationResult = ValidateFilesInFolder(metadata.FolderPath);
        if (fileValidationResult.IsFailure)
        {
            return Result<ApplicationValidationResult>.Failure(fileValidationResult.Error);
        }

        var (files, totalSizeBytes) = fileValidationResult.Value;

        // Check for duplicate application name
        var duplicateCheckResult = await CheckForDuplicateApplicationAsync(
            metadata.DisplayName,
            selectedCompany,
            cancellationToken);
        if (duplicateCheckResult.IsFailure)
        {
            return Result<ApplicationValidationResult>.Failure(duplicateCheckResult.Error);
        }

        // Validate customer limits
        var limitsValidationResult = await ValidateCustomerLimitsForCreationAsync(
            totalSizeBytes,
            selectedCompany,
            cancellationToken);
        if (limitsValidationResult.IsFailure)
        {
            return Result<ApplicationValidationResult>.Failure(limitsValidationResult.Error);
        }

        return Result<ApplicationValidationResult>.Success(new ApplicationValidationResult
        {
            Files = files,
            TotalSizeBytes = totalSizeBytes
        });
    }

    /// <summary>
    /// Has no duplicate-name check. Instead, the new primary installer must keep the existing
    /// product's installer type, and the application count limit is not applied.
    /// </summary>
    public async Task<Result<ApplicationValidationResult>> ValidateForUpdateAsync(
        ApplicationUpdateMetadata updateMetadata,
        CompanyInfo selectedCompany,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(updateMetadata, nameof(updateMetadata));
        ArgumentNullException.ThrowIfNull(selectedCompany, nameof(selectedCompany));

        // Validate files in folder
        var fileValidationResult = ValidateFilesInFolder(updateMetadata.FolderPath);
        if (fileValidationResult.IsFailure)
        {
            return Result<ApplicationValidationResult>.Failure(fileValidationResult.Error);
        }

        var (files, totalSizeBytes) = fileValidationResult.Value;

        // Validate installer type
        var installerTypeValidationResult = await ValidateInstallerTypeAsync(
            updateMetadata,
            selectedCompany,
            cancellationToken);
        if (installerTypeValidationResult.IsFailure)
        {
            return Result<ApplicationValidationResult>.Failure(installerTypeValidationResult.Error);
        }

        // Validate customer limits
        var limitsValidationResult = await ValidateCustomerLimitsForUpdateAsync(
            totalSizeBytes,
            selectedCompany,
            cancellationToken);
        if (limitsValidationResult.IsFailure)
        {
            return Result<ApplicationValidationResult>.Failure(limitsValidationResult.Error);
        }

        return Result<ApplicationValidationResult>.Success(new ApplicationValidationResult
        {
            Files = files,
            TotalSizeBytes = totalSizeBytes
        });
    }

    /// <summary>
    /// Files in all subfolders are counted, while empty directories add nothing. Exactly
    /// MaxFilesPerApplicationUpload files still passes. A folder that does not exist makes
    /// Directory.GetFiles throw rather than return a Failure.
    /// </summary>
    private Result<(List<string> Files, long TotalSizeBytes)> ValidateFilesInFolder(string folderPath)
    {
        var files = Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories).ToList();

        if (files.Count == 0)
        {
            _logger.LogError("No files found in folder {FolderPath} for application upload", folderPath);
            return Result<(List<string>, long)>.Failure(Error.ValidationError("No files found for upload."));
        }

        if (files.Count > SdkEnvironmentConstants.MaxFilesPerApplicationUpload)
        {
            _logger.LogError(
                "The number of files ({FileCount}) exceeds the maximum allowed ({MaxFiles}) for application uploads",
                files.Count,
                SdkEnvironmentConstants.MaxFilesPerApplicationUpload);
            return Result<(List<string>, long)>.Failure(
                Error.ValidationError($"Cannot upload more than {SdkEnvironmentConstants.MaxFilesPerApplicationUpload} files per application."));
        }

        // Sums each file's length in bytes. For example, files of 1,000 and 2,500 bytes give
        // 3,500.
        var totalSizeBytes = files.Sum(f => new FileInfo(f).Length);
        return Result<(List<string>, long)>.Success((files, totalSizeBytes));
    }

    /// <summary>
    /// If the search call itself fails, this check passes and creation continues.
    /// </summary>
    private async Task<Result> CheckForDuplicateApplicationAsync(
        string displayName,
        CompanyInfo selectedCompany,
        CancellationToken cancellationToken)
    {
        var searchResult = await _appCatService.SearchApplicationsAsync(
            new ProductFilterRequest { DisplayNameSearchString = displayName },
            selectedCompany,
            cancellationToken);

        // The server search may return partial matches, so only an exact case-insensitive name
        // match blocks creation. An existing "Foo" blocks "foo" but an existing "Foo Pro" does
        // not. A null product list counts as no match.
        if (searchResult.IsSuccess
            && searchResult.Value.Products != null
            && searchResult.Value.Products.Any(p =>
                p.DisplayName.Equals(displayName, StringComparison.OrdinalIgnoreCase)))
        {
            _logger.LogError(
                "An application with the name {DisplayName} already exists. Cannot create duplicate applications.",
                displayName);
            return Result.Failure(
                Error.ValidationError($"An application with the name '{displayName}' already exists. Please choose a different name."));
        }

        return Result.Success();
    }

    /// <summary>
    /// Unlike the limit check, a failure to read the current product here blocks the update.
    /// </summary>
    private async Task<Result> ValidateInstallerTypeAsync(
        ApplicationUpdateMetadata updateMetadata,
        CompanyInfo selectedCompany,
        CancellationToken cancellationToken)
    {
        var currentAppResult = await _appCatService.GetApplicationDetailsAsync(
            updateMetadata.ProductId,
            selectedCompany,
            cancellationToken);

        if (currentAppResult.IsFailure)
        {
            _logger.LogError(
                "Failed to retrieve current application details for ProductId {ProductId}. Cannot proceed with update.",
                updateMetadata.ProductId);
            return Result.Failure(
                Error.ValidationError("Failed to retrieve current application details. Cannot proceed with update."));
        }

        // The new type is inferred from the primary installer's file name alone, not from its
        // contents.
        var inferredInstallerType = FileHelper.GetInstallerTypeFromFileName(updateMetadata.PrimaryInstallerFile);

        if (currentAppResult.Value.InstallerType != inferredInstallerType)
        {
            _logger.LogError(
                "Installer type change detected for ProductId {ProductId}. Current: {CurrentType}, New: {NewType}. Cannot change installer type during update.",
                updateMetadata.ProductId,
                currentAppResult.Value.InstallerType,
                inferredInstallerType);
            return Result.Failure(
                Error.ValidationError("Changing the installer type during an application update is not allowed."));
        }

        return Result.Success();
    }

    /// <summary>
    /// Creation counts the new application against the app count limit and uses the wording for a
    /// new application.
    /// </summary>
    private async Task<Result> ValidateCustomerLimitsForCreationAsync(
        long totalSizeBytes,
        CompanyInfo selectedCompany,
        CancellationToken cancellationToken)
    {
        return await ValidateCustomerLimitsAsync(
            totalSizeBytes,
            selectedCompany,
            cancellationToken,
            considerOldVersionRemoved: false,
            checkCustomAppsCount: true);
    }

    /// <summary>
    /// An update uses the update wording when over the storage limit and skips the count check. The
    /// projected total still includes the full new size.
    /// </summary>
    private async Task<Result> ValidateCustomerLimitsForUpdateAsync(
        long totalSizeBytes,
        CompanyInfo selectedCompany,
        CancellationToken cancellationToken)
    {
        return await ValidateCustomerLimitsAsync(
            totalSizeBytes,
            selectedCompany,
            cancellationToken,
            considerOldVersionRemoved: true,
            checkCustomAppsCount: false);
    }

    /// <summary>
    /// Limits come from the customer info call. When that call fails, or limits or progress are
    /// missing, every check is skipped and Success is returned.
    /// </summary>
    private async Task<Result> ValidateCustomerLimitsAsync(
        long totalSizeBytes,
        CompanyInfo selectedCompany,
        CancellationToken cancellationToken,
        bool considerOldVersionRemoved = false,
        bool checkCustomAppsCount = true)
    {
        var customerInfoResult = await _appCatService.GetCustomerInfoAsync(
            selectedCompany,
            cancellationToken);

        // If we can't retrieve limits, log warning but don't block upload
        if (customerInfoResult.IsFailure)
        {
            _logger.LogWarning(
                "Failed to retrieve customer limits. Proceeding without limit validation. Error: {Error}",
                customerInfoResult.Error.Message);
            return Result.Success();
        }

        var customerInfo = customerInfoResult.Value;
        var limits = customerInfo.Limits;
        var progress = customerInfo.LimitsProgress;

        if (limits == null || progress == null)
        {
            _logger.LogDebug("Customer limits or progress not available. Skipping limit validation.");
            return Result.Success();
        }

        // Binary megabytes are used, so 52,428,800 bytes gives 50.0 MB for comparison with the
        // MB-valued limits.
        var totalSizeMb = totalSizeBytes / (1024.0 * 1024.0);
        var totalSizeFormatted = FileHelper.GetFormattedFileSize(totalSizeBytes);
        var currentUsageFormatted = FileHelper.FormatMbAsFileSize(progress.TotalSizeMb);
        var totalLimitFormatted = FileHelper.FormatMbAsFileSize(limits.TotalSizeMb);
        // Current usage is subtracted from the limit, so this is negative when usage already
        // exceeds the limit. It appears only in the error text.
        var availableMb = limits.TotalSizeMb - progress.TotalSizeMb;

        // Validate 1: Individual app size limit
        if (totalSizeMb > limits.CustomAppSizeMb)
        {
            var maxAppSizeFormatted = FileHelper.FormatMbAsFileSize(limits.CustomAppSizeMb);
            _logger.LogError(
                "Application size ({Size}) exceeds the maximum allowed size per application ({MaxSize})",
                totalSizeFormatted,
                maxAppSizeFormatted);
            return Result.Failure(
                Error.ValidationError($"Application size ({totalSizeFormatted}) exceeds the maximum allowed size of {maxAppSizeFormatted} per application."));
        }

        // Validate 2: Total storage limit
        var projectedTotalMb = progress.TotalSizeMb + totalSizeMb;

        // Note: During update, old version's storage may be freed after publishing
        // However, we don't subtract it here to avoid undercounting which would break limit checks
        if (projectedTotalMb > limits.TotalSizeMb)
        {
            // Both branches fail the validation. The update branch differs only in its lower log
            // level and its note about storage being freed.
            if (considerOldVersionRemoved)
            {
                _logger.LogWarning(
                    "Adding this update ({Size}) may exceed the total storage limit. Current usage: {Current}, Limit: {Limit}. Note: The previous version's storage may be freed after update.",
                    totalSizeFormatted,
                    currentUsageFormatted,
                    totalLimitFormatted);

                return Result.Failure(
                    Error.ValidationError($"Adding this update ({totalSizeFormatted}) may exceed your total storage limit of {totalLimitFormatted}. " +
                                         $"Current usage: {currentUsageFormatted}, Available: {availableMb:F2} MB. " +
                                         $"Note: Storage from the previous version may be freed after the update completes."));
            }
            else
            {
                _logger.LogError(
                    "Adding this application ({Size}) would exceed the total storage limit. Current usage: {Current}, Limit: {Limit}",
                    totalSizeFormatted,
                    currentUsageFormatted,
                    totalLimitFormatted);
                return Result.Failure(
                    Error.ValidationError($"Adding this application ({totalSizeFormatted}) would exceed your total storage limit of {totalLimitFormatted}. " +
                                         $"Current usage: {currentUsageFormatted}, Available: {availableMb:F2} MB."));
            }
        }

        // Validate 3: Custom applications count (only for creation)
        if (checkCustomAppsCount && progress.CustomAppsNumber >= limits.CustomAppsNumber)
        {
            _logger.LogError(
                "Creating a new application would exceed the custom applications limit. Current: {Current}, Limit: {Limit}",
                progress.CustomAppsNumber,
                limits.CustomAppsNumber);
            return Result.Failure(
                Error.ValidationError($"You have reached the maximum number of custom applications ({limits.CustomAppsNumber}). " +
                                     $"Please delete an existing application or upgrade your plan to create more applications."));
        }

        // Logged only when all applicable checks pass. The app count figures appear even on
        // updates, where they were not checked.
        _logger.LogDebug(
            "Customer limits validation passed. App size: {AppSizeMb:F2} MB, Projected total: {ProjectedTotalMb:F2} MB, Apps: {CurrentApps}/{MaxApps}",
            totalSizeMb,
            projectedTotalMb,
            progress.CustomAppsNumber,
            limits.CustomAppsNumber);

        return Result.Success();
    }
}
