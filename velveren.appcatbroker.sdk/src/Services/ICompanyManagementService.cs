using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Services
{
    /// <summary>
    /// Service responsible for managing company selection and available companies.
    /// </summary>
    internal interface ICompanyManagementService
    { 
        /// <summary>
        /// Returns the companies the current user can choose between.
        /// </summary>
        Task<IReadOnlyList<CompanyInfo>> GetAvailableCompaniesAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Must be called before operations that need a company context.
        /// </summary>
        Task SetSelectedCompanyAsync(CompanyInfo selectedCompany);

        CompanyInfo GetSelectedCompany();

        /// <summary>
        /// Lets a caller check that a company is selected before company-scoped work.
        /// </summary>
        void EnsureCompanySelected();

        Task ClearSelectedCompanyAsync();
    }
}
