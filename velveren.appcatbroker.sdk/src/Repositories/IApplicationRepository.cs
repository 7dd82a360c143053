using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Repositories;

/// <summary>
/// Repository for application management operations via the AppCat Broker API.
/// </summary>
internal interface IApplicationRepository
{
    /// <summary>
    /// Creates an application draft with minimal information to get an upload ID for uploading files.
    /// </summary>
    Task<Result<ApplicationCreationResponse>> CreateApplicationDraftAsync(CompanyInfo company, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates an update draft for an existing product.
    /// </summary>
    Task<Result<ApplicationCreationResponse>> CreateUpdateDraftAsync(ApplicationUpdateDraftRequest request, CompanyInfo company, CancellationToken cancellationToken = default);

    /// <summary>
    /// Completes an application creation by processing uploaded files.
    /// </summary>
    Task<Result<ApplicationCreationResponse>> CompleteApplicationAsync(ApplicationCompletionRequest completionRequest, CompanyInfo company, CancellationToken cancellationToken = default);

    /// <summary>
    /// Completes an update by processing uploaded files.
    /// </summary>
    Task<Result<ApplicationCreationResponse>> CompleteUpdateAsync(ApplicationCompletionRequest completionRequest, CompanyInfo company, CancellationToken cancellationToken = default);

    /// <summary>
    /// Builds the application completion request from metadata and file hashes.
    /// </summary>
    Task<Result<ApplicationCompletionRequest>> BuildApplicationCompletionRequestAsync(
        ApplicationMetadata metadata,
        IReadOnlyList<FileHashes> filesWithHashes,
        CompanyInfo company,
        CancellationToken cancellationToken);

    /// <summary>
    /// Builds the update completion request from update metadata and file hashes.
    /// </summary>
    Task<Result<ApplicationCompletionRequest>> BuildUpdateCompletionRequestAsync(
        ApplicationUpdateMetadata updateMetadata,
        IReadOnlyList<FileHashes> filesWithHashes,
        CancellationToken cancellationToken);

    /// <summary>
    /// Gets customer information including MSP specific settings.
    /// </summary>
    Task<Result<CustomerInfoDto>> GetCustomerInfoAsync(CompanyInfo company, CancellationToken cancellationToken = default);
}
