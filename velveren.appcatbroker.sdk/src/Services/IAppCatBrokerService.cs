using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Services
{
    /// <summary>
    /// Interface for AppCatBroker API client
    /// </summary>
    internal interface IAppCatBrokerService
    {
        /// <summary>
        /// Creates a new application draft
        /// </summary>
        Task<Result<ApplicationCreationResponse>> CreateApplicationDraftAsync(
            CompanyInfo? company,
            CancellationToken cancellationToken);

        /// <summary>
        /// Creates a draft for an update to an existing application, unlike
        /// CreateApplicationDraftAsync, which takes no request body and starts a new application.
        /// </summary>
        Task<Result<ApplicationCreationResponse>> CreateUpdateDraftAsync(
            ApplicationUpdateDraftRequest request,
            CompanyInfo? company,
            CancellationToken cancellationToken);

        /// <summary>
        /// Completes an application
        /// </summary>
        Task<Result<ApplicationCreationResponse>> CompleteApplicationAsync(
            ApplicationCompletionRequest request,
            CompanyInfo? company,
            CancellationToken cancellationToken);

        /// <summary>
        /// Completes an update draft; it takes the same request type as CompleteApplicationAsync,
        /// so the caller has to pick the method that matches the kind of draft created.
        /// </summary>
        Task<Result<ApplicationCreationResponse>> CompleteUpdateAsync(
            ApplicationCompletionRequest request,
            CompanyInfo? company,
            CancellationToken cancellationToken);

        /// <summary>
        /// Searches existing applications
        /// </summary>
        Task<Result<ProductFilterResponse>> SearchApplicationsAsync(
            ProductFilterRequest filterRequest,
            CompanyInfo? company,
            CancellationToken cancellationToken);

        /// <summary>
        /// Checks if AppCatBroker service is healthy
        /// </summary>
        Task<Result<bool>> IsServiceHealthyAsync(
            CompanyInfo? company,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets detailed information about a specific application
        /// </summary>
        Task<Result<ProductDto>> GetApplicationDetailsAsync(
            Guid productId,
            CompanyInfo? selectedCompany,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets customer information in the context of the given company; the company may be null,
        /// as with every other method on this interface.
        /// </summary>
        Task<Result<CustomerInfoDto>> GetCustomerInfoAsync(
        CompanyInfo? company,
        CancellationToken cancellationToken);
    }
}
