using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Services;

/// <summary>
/// Main service for AppCatBroker operations related to application management.
/// Handles creating and updating applications/products in the VELVEREN platform.
/// </summary>
public interface IAppCatBroker
{
    /// <summary>
    /// Retrieves available companies/customers for the authenticated service principal.
    /// </summary>
    Task<Result<IReadOnlyList<CompanyInfo>>> GetAvailableCompaniesAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Sets the selected company context for subsequent operations. When set, all upload and 
    /// application operations will automatically target this company.
    /// </summary>
    Task<Result> SetSelectedCompanyAsync(CompanyInfo? selectedCompany);

    /// <summary>
    /// Gets the currently selected company/context. Returns the explicitly set company context.
    /// </summary>
    CompanyInfo? GetSelectedCompany();

    /// <summary>
    /// Searches for applications/products based on the provided filter criteria.
    /// </summary>
    Task<Result<ProductFilterResponse>> SearchApplicationsAsync(ProductFilterRequest filterRequest, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates a new application with the specified metadata and uploads associated files. Automatically sets the first uploaded file as the main installer.
    /// </summary>
    Task<Result<ApplicationData>> CreateApplicationAsync(
        ApplicationMetadata metadata,
        ChunkUploadOptions? uploadOptions = null,
        IProgress<UploadProgress>? progress = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates an existing application. Automatically sets the first uploaded file as the main installer.
    /// </summary>
    Task<Result<ApplicationData>> UpdateApplicationAsync(
        ApplicationUpdateMetadata updateMetadata,
        ChunkUploadOptions? uploadOptions = null,
        IProgress<UploadProgress>? progress = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if the SDK is authenticated and the service is available.
    /// </summary>
    Task<Result<bool>> IsServiceHealthyAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Clears the authentication cache, forcing re-authentication on next call.
    /// </summary>
    Task<Result> ClearAuthenticationAsync();

    /// <summary>
    /// Gets detailed information about a specific application/product.
    /// </summary>
    Task<Result<ProductDto>> GetApplicationDetailsAsync(Guid productId, CancellationToken cancellationToken = default);
}
