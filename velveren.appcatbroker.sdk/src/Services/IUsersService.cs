/*
 * Declares how a user access token is fetched per customer ID, plus token clearing, connection
 * checks and base-address setup.
 */
namespace velveren.appcatbroker.sdk.Services
{
    internal interface IUsersService
    {
        /// <summary>
        /// Gets user access token
        /// </summary>
        Task<string> GetUserAccessTokenAsync(Guid customerId, CancellationToken cancellationToken);

        void ClearToken();

        Task<bool> IsConnected(CancellationToken cancellationToken);
        void SetBaseUri(string baseUrl);
    }
}
