/*
 * Fans a selected company's service URLs out to five concrete cloud services and clears their
 * tokens on deselection. It depends on the concrete classes so it can call their SetBaseUri and
 * ClearToken members directly. Each URL is applied independently, so a company that lacks one URL
 * still updates the others.
 */
using Microsoft.Extensions.Logging;

namespace velveren.appcatbroker.sdk.Services;
internal class ServiceConfigurationService : IServiceConfigurationService
{
    private readonly GeolocationService _geoService;
    private readonly UsersService _usersService;
    private readonly AppCatBrokerService _appCatService;
    private readonly StorageUploadService _storageUploadService;
    private readonly StorageStoreService _storageStoreService;
    private readonly ILogger<ServiceConfigurationService> _logger;

    public ServiceConfigurationService(
        GeolocationService geoService, 
        UsersService usersService, 
        AppCatBrokerService appCatService,
        StorageUploadService storageUploadService,
        StorageStoreService storageStoreService,
        ILogger<ServiceConfigurationService> logger)
    {
        _geoService = geoService ?? throw new ArgumentNullException(nameof(geoService));
        _usersService = usersService ?? throw new ArgumentNullException(nameof(usersService));
        _appCatService = appCatService ?? throw new ArgumentNullException(nameof(appCatService));
        _storageUploadService = storageUploadService ?? throw new ArgumentNullException(nameof(storageUploadService));
        _storageStoreService = storageStoreService ?? throw new ArgumentNullException(nameof(storageStoreService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void ConfigureServicesForCompany(Models.CompanyInfo selectedCompany)
    {
        ArgumentNullException.ThrowIfNull(selectedCompany, nameof(selectedCompany));

        _logger.LogDebug("Configuring services for company {CompanyName} ({CustomerId})", 
            selectedCompany.CompanyName, selectedCompany.CustomerId);

        // Each entry pairs a log label, the company's URL for that service and the setter to call.
        // The company's CustomersUrl is what repoints the geolocation service.
        var serviceConfigs = new (string, string?, Action<string>)[]
        {
            ("AppCat Broker", selectedCompany.AppCatBrokerUrl, _appCatService.SetBaseUri),
            ("Users", selectedCompany.UsersUrl, _usersService.SetBaseUri),
            ("Customers", selectedCompany.CustomersUrl, _geoService.SetBaseUri),
            ("Storage Upload", selectedCompany.StorageUploadUrl, _storageUploadService.SetBaseUri),
            ("Storage Store", selectedCompany.StorageStoreUrl, _storageStoreService.SetBaseUri)
        };

        foreach (var (serviceName, url, setUrlAction) in serviceConfigs)
        {
            // A null or empty URL leaves that service on its current base URL. A whitespace-only
            // URL reaches SetBaseUri, where TrySetClientBaseUrl declines it.
            if (!string.IsNullOrEmpty(url))
            {
                setUrlAction(url);
                // The log line is written after the call whether or not the client accepted the
                // URL, since SetBaseUri returns nothing.
                _logger.LogDebug("Configured {Service} service URL: {Url}", serviceName, url);
            }
            else
            {
                _logger.LogDebug("No URL provided for {Service} service", serviceName);
            }
        }

        _logger.LogInformation("Successfully configured all services for company {CompanyName}", 
            selectedCompany.CompanyName);
    }   
   
    /// <summary>
    /// Only tokens and bearer headers are reset, for all five services; base URLs remain as last
    /// configured.
    /// </summary>
    public void ClearServiceConfigurations()
    {
        _logger.LogDebug("Clearing service configurations");

        // Clear authentication tokens from all services
        _appCatService.ClearToken();
        _geoService.ClearToken();
        _usersService.ClearToken();
        _storageUploadService.ClearToken();
        _storageStoreService.ClearToken();

        _logger.LogDebug("Service configurations cleared");
    }
}
