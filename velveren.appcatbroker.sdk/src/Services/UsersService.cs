/*
 * Fetches an access token for a given customer from the users API, using a client authenticated
 * through an AadTokenProvider rather than a per-company token. UsersApiClient takes the base URL
 * before the HttpClient, the reverse of the lambda's parameter order.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Providers;
using velveren.cloud.users.api;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace velveren.appcatbroker.sdk.Services;

/// <summary>
/// Implementation of IUsersService following SOLID principles.
/// Wraps IUsersApiClient operations with resilience and authentication.
/// </summary>
internal class UsersService : CloudServiceBase<
    IUsersApiClient,
    AadTokenProvider>, IUsersService
{
    #region Constructor

    public UsersService(
        HttpClient httpClient,
        IConfiguration configuration,
        IOptions<AppCatBrokerSdkConfig> sdkOptions,
        AadTokenProvider tokenProvider, 
        ILogger<UsersService> logger)
        : base(httpClient, configuration, sdkOptions, tokenProvider, 
              (client, baseUrl) => new UsersApiClient(baseUrl, client),
              logger,
              "UsersApiClientConfig")
    {
    }

    #endregion Constructor

    #region IUsersService Implementation

    public async Task<string?> GetUserAccessTokenAsync(Guid customerId, CancellationToken cancellationToken)
    {
        // Refresh token for machine user access
        await RefreshToken(cancellationToken);
        // The token refresh takes no company. Unlike the storage services, nothing is caught here,
        // so API and network failures reach the caller. _apiVersion comes from the base class.
        return await _apiClient.InternalTokenAsync(customerId, _apiVersion, cancellationToken);
    }

    #endregion IUsersService Implementation
}
