/*
 * Calls the geolocation API to list regions and the user's customer access per region. It
 * authenticates with an AAD token provider and reads its base URL and API version from the
 * "GeolocationApiClientConfig" section. Every call refreshes the bearer header first.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Providers;
using velveren.cloud.geolocation.api;
using System.Collections.Generic;

namespace velveren.appcatbroker.sdk.Services;
internal class GeolocationService : CloudServiceBase<IGeolocationApiClient, AadTokenProvider>, IGeolocationService
{
    /// <summary>
    /// The factory receives the URL first and the HttpClient second, matching the
    /// GeolocationApiClient constructor.
    /// </summary>
    public GeolocationService(HttpClient httpClient,
                              IConfiguration configuration,
                              IOptions<AppCatBrokerSdkConfig> sdkOptions,
                              AadTokenProvider tokenProvider,
                              ILogger<GeolocationService> logger
        ) : base(httpClient, configuration, sdkOptions, tokenProvider, (client, url) => new GeolocationApiClient(url, client), logger, "GeolocationApiClientConfig")
    {
    }

    public async Task<ICollection<Region>> GetRegionsAsync(CancellationToken cancellationToken)
    {
        // The header is refreshed on each call because it sits on the shared HttpClient and may
        // have been cleared or replaced in between.
        await RefreshToken(cancellationToken);

        _logger.LogDebug("Getting all regions for the currently authenticated user");

        return await _apiClient.GetRegionsAsync(_apiVersion, cancellationToken);
    }

    public async Task<ICollection<UserWithAccessPerRegionModel>> CheckUserWithAccessPerRegionAsync(CancellationToken cancellationToken)
    {
        await RefreshToken(cancellationToken);

        return await _apiClient.CheckUserWithAccessPerRegionAsync(_apiVersion, cancellationToken);
    }
}
