using velveren.cloud.geolocation.api;

namespace velveren.appcatbroker.sdk.Services
{
    /// <summary>
    /// Service responsible for geolocation lookups.
    /// </summary>
    internal interface IGeolocationService
    {
        /// <summary>
        /// Retrieves the available regions.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token to cancel the async operation.</param>
        /// <returns>A collection of regions.</returns>
        Task<ICollection<Region>> GetRegionsAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Returns, for each region, the users that have access there, giving the set of regional
        /// endpoints to choose from.
        /// </summary>
        Task<ICollection<UserWithAccessPerRegionModel>> CheckUserWithAccessPerRegionAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Discards the cached access token so the next call has to obtain a new one.
        /// </summary>
        void ClearToken();
        Task<bool> IsConnected(CancellationToken cancellationToken);
        /// <summary>
        /// Sets the base address for later requests, so it must be called before they are made.
        /// </summary>
        void SetBaseUri(string baseUrl);
    }
}
