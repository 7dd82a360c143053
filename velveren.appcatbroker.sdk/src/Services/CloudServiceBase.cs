/*
 * Provides the shared plumbing for API services that run over an injected HttpClient and a
 * generated API client. The constructor checks its dependencies and removes the HttpClient
 * timeout. The generic subclasses then read the API version and base URL from a named
 * configuration section, add the vendor, user-agent and debug headers, and only then build the API
 * client. Before each call, a bearer header from a token provider is written to the HttpClient's
 * default headers. Later, the API client's string BaseUrl property can be repointed by reflection.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using velveren.appcatbroker.sdk.Helpers;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Providers;
using velveren.appcatbroker.sdk.Constants;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Reflection;

namespace velveren.appcatbroker.sdk.Services;
internal abstract class CloudServiceBase
{
    protected readonly HttpClient _httpClient;
    protected readonly IConfiguration _configuration;
    protected readonly ILogger _logger;
    protected readonly AppCatBrokerSdkConfig _sdkConfig;
    protected string _apiVersion = SdkEnvironmentConstants.DefaultApiVersion;

    protected CloudServiceBase(HttpClient httpClient, IConfiguration configuration, IOptions<AppCatBrokerSdkConfig> sdkOptions, ILogger logger)
    {
        // All state lives on this HttpClient's DefaultRequestHeaders, so services built on the
        // same instance share each other's headers.
        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        _sdkConfig = sdkOptions?.Value ?? throw new ArgumentNullException(nameof(sdkOptions));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));

        // disable http timeout for long running uploads
        if (_httpClient.Timeout != System.Threading.Timeout.InfiniteTimeSpan)
        {
            _httpClient.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
        }
    }

    /// <summary>
    /// A missing or whitespace-only "baseUrl" key in the section falls back to the portal URL
    /// constant.
    /// </summary>
    protected string GetBaseUrl(string configSection)
    {
        var section = _configuration.GetSection(configSection);

        var apiBaseUrl = section["baseUrl"];
        if (!string.IsNullOrWhiteSpace(apiBaseUrl))
        {
            return apiBaseUrl;
        }

        return SdkEnvironmentConstants.PortalUrl;
    }

    protected void AddApiHeaders()
    {
        // The check runs inside the derived constructors, so a blank vendor key makes construction
        // itself throw.
        if (string.IsNullOrWhiteSpace(_sdkConfig.VendorApiKey))
        {
            throw new InvalidOperationException("Vendor API key is not configured in AppCatBrokerSdkConfig");
        }

        // Each header is added only when absent, so building several services on one HttpClient
        // never duplicates it.
        if (!_httpClient.DefaultRequestHeaders.Contains("x-vendor-api-key"))
        {
            _httpClient.DefaultRequestHeaders.Add("x-vendor-api-key", _sdkConfig.VendorApiKey);
        }

        AddUserAgentHeader();
        AddDebugApiKeyHeader();
    }

    protected void AddUserAgentHeader()
    {
        if (!_httpClient.DefaultRequestHeaders.Contains("User-Agent"))
        {
            var userAgent = UserAgentHelper.GetUserAgentForExecutingAssembly();
            _httpClient.DefaultRequestHeaders.Add("User-Agent", userAgent);
        }
    }

    [Conditional("DEBUG")]
    protected void AddDebugApiKeyHeader()
    {
        // This method is only called in debug builds due to [Conditional("DEBUG")] attribute.
        if (!_httpClient.DefaultRequestHeaders.Contains("x-api-key"))
        {
            _httpClient.DefaultRequestHeaders.Add("x-api-key", _sdkConfig.DebugApiKey);
        }
    }

    protected void ClearAuthorizationHeader()
    {
        // Only a Bearer scheme is removed, compared case-sensitively; an Authorization header with
        // any other scheme is left in place.
        if (_httpClient.DefaultRequestHeaders.Authorization?.Scheme == "Bearer")
        {
            _httpClient.DefaultRequestHeaders.Authorization = null;
        }
    }

    /// <summary>
    /// Returns false for a null client, a blank or non-absolute URL, a client with no writable
    /// string BaseUrl property, or a setter that throws; each of these except null or blank input
    /// is logged as a warning.
    /// </summary>
    protected static bool TrySetClientBaseUrl(object client, string baseUrl, ILogger? logger = null)
    {
        if (client is null || string.IsNullOrWhiteSpace(baseUrl))
            return false;

        // Validate URL format
        if (!Uri.TryCreate(baseUrl, UriKind.Absolute, out _))
        {
            logger?.LogWarning("Invalid BaseUrl format: {BaseUrl}", baseUrl);
            return false;
        }

        var clientType = client.GetType();
        var baseUrlProperty = clientType.GetProperty("BaseUrl");
        
        if (baseUrlProperty?.CanWrite == true && baseUrlProperty.PropertyType == typeof(string))
        {
            try
            {
                var normalizedUrl = baseUrl.TrimEnd('/');
                baseUrlProperty.SetValue(client, normalizedUrl);
                logger?.LogDebug("Updated {ClientType} BaseUrl to {BaseUrl}", 
                    clientType.Name, normalizedUrl);
                return true;
            }
            catch (Exception ex)
            {
                logger?.LogWarning(ex, "Failed to set BaseUrl on {ClientType}", clientType.Name);
                return false;
            }
        }
        
        logger?.LogWarning("Cannot update BaseUrl for {ClientType} - property not found or not writable", 
            clientType.Name);
        return false;
    }
}

internal abstract class CloudServiceBase<TClient, TTokenProvider> : CloudServiceBase
    where TClient : class
    where TTokenProvider : ITokenProviderBase
{
    protected readonly TClient _apiClient;
    protected readonly TTokenProvider _tokenProvider;
    protected CloudServiceBase(
        HttpClient httpClient,
        IConfiguration configuration,
        IOptions<AppCatBrokerSdkConfig> sdkOptions,
        TTokenProvider tokenProvider,
        Func<HttpClient, string, TClient> apiClientFactory,
        ILogger logger,
        string configSection)
        : base(httpClient, configuration, sdkOptions, logger)
    {
        _tokenProvider = tokenProvider ?? throw new ArgumentNullException(nameof(tokenProvider));

        var section = configuration.GetSection(configSection);
        // A missing "apiVersion" key yields the default version.
        _apiVersion = section["apiVersion"] ?? SdkEnvironmentConstants.DefaultApiVersion;

        // Headers are added before the factory runs, so the API client receives an HttpClient that
        // already carries them.
        AddApiHeaders();
        _apiClient = apiClientFactory(_httpClient, GetBaseUrl(configSection));
    }

    public void ClearToken()
    {
        ClearAuthorizationHeader();
        _tokenProvider.ClearToken();
    }

    /// <summary>
    /// Any exception from the token provider is swallowed and reported as not connected, as is a
    /// blank token.
    /// </summary>
    public async Task<bool> IsConnected(CancellationToken cancellationToken)
    {
        try
        {
            var token = await _tokenProvider.GetTokenAsync(cancellationToken);
            return !string.IsNullOrWhiteSpace(token);
        }
        catch
        {
            return false;
        }
    }

    public async Task RefreshToken(CancellationToken cancellationToken)
    {
        // Each call replaces the shared Authorization header with whatever the provider returns.
        _httpClient.DefaultRequestHeaders.Authorization = await _tokenProvider.GetTokenHeaderAsync(cancellationToken);
    }

    public virtual void SetBaseUri(string baseUrl)
    {
        // The boolean result is discarded; a rejected URL leaves the client's previous BaseUrl in
        // effect.
        TrySetClientBaseUrl(_apiClient, baseUrl, _logger);
    }
}

internal abstract class CloudServiceBase<TClient, TTokenProvider, TParam> : CloudServiceBase
    where TClient : class
    where TTokenProvider : IAppCatBrokerTokenProvider<TParam>
{
    protected readonly TClient _apiClient;
    protected readonly TTokenProvider _tokenProvider;
    protected CloudServiceBase(
        HttpClient httpClient,
        IConfiguration configuration,
        IOptions<AppCatBrokerSdkConfig> sdkOptions,
        TTokenProvider tokenProvider,
        Func<HttpClient, string, TClient> apiClientFactory,
        ILogger logger,
        string configSection)
        : base(httpClient, configuration, sdkOptions, logger)
    {
        _tokenProvider = tokenProvider ?? throw new ArgumentNullException(nameof(tokenProvider));

        var section = configuration.GetSection(configSection);
        _apiVersion = section["apiVersion"] ?? SdkEnvironmentConstants.DefaultApiVersion;

        AddApiHeaders();
        _apiClient = apiClientFactory(_httpClient, GetBaseUrl(configSection));
    }

    public void ClearToken()
    {
        ClearAuthorizationHeader();
        _tokenProvider.ClearToken();
    }

    public async Task<bool> IsConnected(CancellationToken cancellationToken, TParam param)
    {
        try
        {
            // The connectivity check passes force as false, so the provider is not asked to bypass
            // its own behaviour.
            var token = await _tokenProvider.GetTokenAsync(param, false, cancellationToken);
            return !string.IsNullOrWhiteSpace(token);
        }
        catch
        {
            return false;
        }
    }

    public async Task RefreshToken(CancellationToken cancellationToken, TParam param, bool force = false)
    {
        _httpClient.DefaultRequestHeaders.Authorization = await _tokenProvider.GetTokenHeaderAsync(param, force, cancellationToken);
    }

    public virtual void SetBaseUri(string baseUrl)
    {
        TrySetClientBaseUrl(_apiClient, baseUrl, _logger);
    }
}
