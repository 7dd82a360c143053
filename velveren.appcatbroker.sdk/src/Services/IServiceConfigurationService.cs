using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Services
{
    /// <summary>
    /// Service responsible for configuring underlying services based on selected company context.
    /// </summary>
    internal interface IServiceConfigurationService
    {
        /// <summary>
        /// Configures all dependent services based on the selected company
        /// </summary>
        /// <param name="selectedCompany">Company information used for configuration</param>
        void ConfigureServicesForCompany(CompanyInfo selectedCompany);

        /// <summary>
        /// Clears all service configurations
        /// </summary>
        void ClearServiceConfigurations();
    }
}
