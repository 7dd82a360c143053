using System.Net.Http.Headers;

namespace velveren.appcatbroker.sdk.Providers;

/// <summary>
/// Interface for obtaining AppCat Broker authentication tokens for users,
/// with the ability to specify which customer context is being targeted.
/// </summary>
///
/// <typeparam name="TParam">
/// The type representing the customer information required to authenticate the user.
/// </typeparam>
internal interface IAppCatBrokerTokenProvider<TParam>
{
    /// <summary>
    /// Gets an AppCat Broker authentication token.
    /// When forced, bypasses cache to request a new token from the source.
    /// All tokens are cached (MSAL default + additional AppCat cache).
    /// </summary>
    Task<AuthenticationHeaderValue> GetTokenHeaderAsync(
        TParam param,
        bool force = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets an AppCat Broker token for the specified customer context. 
    /// </summary>
    Task<string> GetTokenAsync(
        TParam param,
        bool force = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Clears all token caches including MSAL cache and account file.
    /// Forces fresh authentication on the next token request.
    /// </summary>
    void ClearToken();
}
