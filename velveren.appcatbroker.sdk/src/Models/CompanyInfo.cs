namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// A customer that the signed-in user can work for, with the service addresses of its region.
/// </summary>
public class CompanyInfo
{
    public required string CustomerId { get; set; }

    public required string CompanyName { get; set; }

    public string? RegionId { get; set; }

    /// <summary>
    /// The region's service addresses, keyed by the <see cref="GeoApiServiceUrl"/> names.
    /// </summary>
    public IDictionary<string, string> RegionUrls { get; set; } = new Dictionary<string, string>();

    public Dictionary<string, object> Metadata { get; set; } = new();

    public string? AppCatBrokerUrl => GetRegionUrl(GeoApiServiceUrl.appCatBrokerBaseUrl);

    public string? UsersUrl => GetRegionUrl(GeoApiServiceUrl.usersBaseUrl);

    public string? CustomersUrl => GetRegionUrl(GeoApiServiceUrl.customersBaseUrl);

    public string? StorageUploadUrl => GetRegionUrl(GeoApiServiceUrl.storageUploadBaseUrl);

    public string? StorageStoreUrl => GetRegionUrl(GeoApiServiceUrl.storageStoreBaseUrl);

    private string? GetRegionUrl(GeoApiServiceUrl service)
        => RegionUrls.TryGetValue(service.ToString(), out var url) ? url : null;
}
