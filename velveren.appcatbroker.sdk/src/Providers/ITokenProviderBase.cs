using System.Net.Http.Headers;

namespace velveren.appcatbroker.sdk.Providers;

/// <summary>
/// Base authentication interface for obtaining tokens within the Microsoft Entra tenant context.
/// Supports both interactive user authentication and application (client credentials) flows.
/// Serves as the foundation for all authentication interfaces in the system.
/// </summary>
internal interface ITokenProviderBase
{
    /// <summary>
    /// Gets an authentication token for the specified scope.
    /// For interactive flows: attempts silent refresh, falls back to interactive dialog if needed.
    /// For client credentials flows: acquires application token using client secret.
    /// </summary>
    Task<AuthenticationHeaderValue> GetTokenHeaderAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets an authentication token for the specified scope.
    /// For interactive flows: attempts silent refresh, falls back to interactive dialog if needed.
    /// For client credentials flows: acquires application token using client secret.
    /// </summary>
    Task<string> GetTokenAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Clears all cached authentication data and signs out the current user.
    /// Removes tokens from both in-memory cache and persistent storage.
    /// </summary>
    void ClearToken();
}
