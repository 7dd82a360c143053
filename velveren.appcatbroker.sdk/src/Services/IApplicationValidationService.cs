using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Services
{
    /// <summary>
    /// Service responsible for validating an <see cref="ApplicationMetadata"/> instance 
    /// before submission to the AppCatalog system.
    /// </summary>
    internal interface IApplicationValidationService
    {
        /// <summary>
        /// Performs validation of the application metadata before submission.
        /// </summary>
        /// <param name="metadata">The application metadata instance to validate.</param>
        /// <param name="selectedCompany">Company context used for validation.</param>
        /// <param name="cancellationToken">Token used for graceful cancellation.</param>
        /// <returns>
        /// A <see cref="Result{T}"/> containing an <see cref="ApplicationValidationResult"/>.
        /// </returns>
        Task<Result<ApplicationValidationResult>> ValidateForCreationAsync(
            ApplicationMetadata metadata,
            CompanyInfo selectedCompany,
            CancellationToken cancellationToken);

        /// <summary>
        /// Validates update metadata instead of a new application's metadata; unlike the API client
        /// methods, the company here is not nullable.
        /// </summary>
        Task<Result<ApplicationValidationResult>> ValidateForUpdateAsync(
            ApplicationUpdateMetadata updateMetadata,
            CompanyInfo selectedCompany,
            CancellationToken cancellationToken);
    }
}
