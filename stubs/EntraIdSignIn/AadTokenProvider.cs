// Stand-in for the Microsoft Entra ID sign-in, which is not rebuilt here. It signs in the current
// OS user without a dialog and issues the bearer token "aad:<user name>", which the cloud server
// stand-in (stubs/VelverenCloud) reads back as that user. Compiled into velveren.appcatbroker.sdk.
using System.Net.Http.Headers;

namespace velveren.appcatbroker.sdk.Providers;

/// <summary>
/// Issues the signed-in user's bearer token, cached until <see cref="ClearToken"/>.
/// </summary>
internal class AadTokenProvider : ITokenProviderBase
{
    private string? _token;

    public async Task<AuthenticationHeaderValue> GetTokenHeaderAsync(CancellationToken cancellationToken = default)
        => new("Bearer", await GetTokenAsync(cancellationToken));

    public Task<string> GetTokenAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        _token ??= "aad:" + Environment.UserName;
        return Task.FromResult(_token);
    }

    public void ClearToken() => _token = null;
}
