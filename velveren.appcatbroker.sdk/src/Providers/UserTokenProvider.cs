/*
 * Caches bearer tokens by customer id. The cache is checked under a lock and a stored token is
 * returned unless force is set; otherwise the users service is asked for a token, an empty or
 * whitespace answer throws, and the new token is stored before it is returned. The lock is
 * released around the awaited call, so two callers that miss the cache together may both fetch,
 * and the later write wins. ClearToken empties the cache for every customer.
 */
using System.Net.Http.Headers;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Services;

namespace velveren.appcatbroker.sdk.Providers;

/// <summary>
/// Issues the customer token that the catalogue and storage services take, obtained from the users
/// service for the company's customer and cached per customer until cleared or forced.
/// </summary>
internal class UserTokenProvider : IAppCatBrokerTokenProvider<CompanyInfo>
{
    private readonly IUsersService _usersService;
    private readonly Dictionary<string, string> _tokens = new();
    private readonly object _tokensLock = new();

    public UserTokenProvider(IUsersService usersService)
    {
        _usersService = usersService ?? throw new ArgumentNullException(nameof(usersService));
    }

    public async Task<AuthenticationHeaderValue> GetTokenHeaderAsync(CompanyInfo param, bool force = false, CancellationToken cancellationToken = default)
        => new("Bearer", await GetTokenAsync(param, force, cancellationToken));

    public async Task<string> GetTokenAsync(CompanyInfo param, bool force = false, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(param);

        lock (_tokensLock)
        {
            if (!force && _tokens.TryGetValue(param.CustomerId, out var cached))
            {
                return cached;
            }
        }

        // Guid.Parse throws FormatException when CustomerId is not a GUID, so no request is sent
        // in that case.
        var token = await _usersService.GetUserAccessTokenAsync(Guid.Parse(param.CustomerId), cancellationToken);
        if (string.IsNullOrWhiteSpace(token))
        {
            throw new UnauthorizedAccessException($"No access token was issued for customer {param.CustomerId}");
        }

        lock (_tokensLock)
        {
            _tokens[param.CustomerId] = token;
        }

        return token;
    }

    public void ClearToken()
    {
        lock (_tokensLock)
        {
            _tokens.Clear();
        }
    }
}
