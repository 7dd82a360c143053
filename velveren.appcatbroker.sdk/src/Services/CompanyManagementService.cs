/*
 * Builds the list of companies a user can pick by matching geolocation regions against the user's
 * per-region customer access. It also holds the single selected company in memory. Selecting a
 * company first points every cloud service at that company's URLs through the service
 * configuration service, and only then stores the selection. Clearing the selection resets the
 * tokens and drops it. Callers use EnsureCompanySelected to require a prior selection.
 */
using Microsoft.Extensions.Logging;
using velveren.appcatbroker.sdk.Models;
using System.Collections.Generic;

namespace velveren.appcatbroker.sdk.Services;
internal class CompanyManagementService : ICompanyManagementService
{
    private readonly IGeolocationService _geoService;
    private readonly IServiceConfigurationService _serviceConfigurationService;
    private readonly ILogger<CompanyManagementService> _logger;
    private CompanyInfo? _selectedCompany;

    public CompanyManagementService(
        IGeolocationService geoService,
        IServiceConfigurationService serviceConfigurationService,
        ILogger<CompanyManagementService> logger)
    {
        _geoService = geoService ?? throw new ArgumentNullException(nameof(geoService));
        _serviceConfigurationService = serviceConfigurationService ?? throw new ArgumentNullException(nameof(serviceConfigurationService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task<IReadOnlyList<CompanyInfo>> GetAvailableCompaniesAsync(CancellationToken cancellationToken = default)
    {
        _logger.LogInformation("Retrieving available companies for user");

        var regions = await _geoService.GetRegionsAsync(cancellationToken);
        _logger.LogDebug("Found {RegionCount} available regions", regions.Count);

        // With no regions, the method returns early and the access call is never made.
        if (!regions.Any())
        {
            _logger.LogWarning("No available regions found");
            return Array.Empty<CompanyInfo>();
        }
        
        var userAccess = await _geoService.CheckUserWithAccessPerRegionAsync(cancellationToken);
        _logger.LogDebug("Found user access for {AccessCount} regions", userAccess.Count);

        var companies = new List<CompanyInfo>();

        // Access entries whose RegionId matches no returned region are skipped. If regions share
        // an Id, the first one wins.
        foreach (var access in userAccess.Where(u => regions.Any(r => r.Id == u.RegionId)))
        {
            var region = regions.First(r => r.Id == access.RegionId);
            foreach (var customer in access.Customers)
            {
                // Each customer in each matched access entry produces one entry. A null Name
                // becomes, for CustomerId 42, "Customer 42", and null region URLs become an empty
                // dictionary.
                companies.Add(new CompanyInfo
                {
                    CustomerId = customer.CustomerId.ToString(),
                    CompanyName = customer.Name ?? $"Customer {customer.CustomerId}",
                    RegionId = access.RegionId,
                    RegionUrls = region.Urls ?? new Dictionary<string, string>(),
                    Metadata = new Dictionary<string, object>
                    {
                        ["RegionName"] = region.Name ?? "Unknown",
                        ["CustomerObject"] = customer
                    }
                });
            }
        }

        _logger.LogInformation("Found {CompanyCount} available companies", companies.Count);
        return companies.AsReadOnly();
    }

    /// <summary>
    /// Services are configured before the field is assigned, so if configuration throws, the
    /// previous selection stays in place.
    /// </summary>
    public async Task SetSelectedCompanyAsync(CompanyInfo selectedCompany)
    {
        ArgumentNullException.ThrowIfNull(selectedCompany, nameof(selectedCompany));

        _logger.LogInformation("Setting selected company to {CompanyName} ({CustomerId})",
            selectedCompany.CompanyName, selectedCompany.CustomerId);

        // Configure all services with the selected company's URLs
        _serviceConfigurationService.ConfigureServicesForCompany(selectedCompany);

        // Update internal state
        _selectedCompany = selectedCompany;

        _logger.LogInformation("Successfully set selected company to {CompanyName}",
            selectedCompany.CompanyName);

        await Task.CompletedTask; // For async signature consistency
    }

    public CompanyInfo? GetSelectedCompany() => _selectedCompany;

    public void EnsureCompanySelected()
    {
        // The check only tests the in-memory field; it does not verify that the services still
        // hold that company's URLs.
        if (_selectedCompany == null)
        {
            throw new InvalidOperationException(
                "No company selected. Please call SetSelectedCompanyAsync first.");
        }
    }

    /// <summary>
    /// Tokens and bearer headers are cleared before the selection is nulled. Base URLs set for the
    /// old company are not reset here.
    /// </summary>
    public async Task ClearSelectedCompanyAsync()
    {
        _logger.LogInformation("Clearing selected company and service configurations");

        // Clear service configurations and tokens
        _serviceConfigurationService.ClearServiceConfigurations();

        // Clear internal state
        _selectedCompany = null;

        _logger.LogInformation("Selected company and service configurations cleared successfully");

        await Task.CompletedTask; // For async signature consistency
    }
}
