namespace velveren.cloud.geolocation.api {
    using System = global::System;
    using Newtonsoft.Json;

    /// <summary>
    /// The geolocation API's routes, relative to the client's BaseUrl; both take GET and the
    /// api-version query parameter. GeolocationApiClient calls them and the cloud server in
    /// stubs/VelverenCloud serves them.
    /// </summary>
    public static class GeolocationRoutes {
        public const string Regions = "api/geolocation/regions";

        public const string UserWithAccessPerRegion = "api/geolocation/user-access";
    }

    public partial interface IGeolocationApiClient {
        /// <summary>
        /// The regions, each with its services' addresses.
        /// </summary>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Region>> GetRegionsAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Per region, the customers that the signed-in user reaches.
        /// </summary>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserWithAccessPerRegionModel>> CheckUserWithAccessPerRegionAsync(string api_version, System.Threading.CancellationToken cancellationToken);
    }

    /// <summary>
    /// Calls the geolocation API at BaseUrl over the HttpClient it is given, whose default headers
    /// go with every request; a response outside 2xx throws HttpRequestException with its status.
    /// </summary>
    public partial class GeolocationApiClient : IGeolocationApiClient {
        private readonly System.Net.Http.HttpClient _httpClient;

        public GeolocationApiClient(string baseUrl, System.Net.Http.HttpClient httpClient) {
            BaseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public string BaseUrl { get; set; }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Region>> GetRegionsAsync(string api_version, System.Threading.CancellationToken cancellationToken) {
            return GetAsync<System.Collections.Generic.ICollection<Region>>(GeolocationRoutes.Regions, api_version, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserWithAccessPerRegionModel>> CheckUserWithAccessPerRegionAsync(string api_version, System.Threading.CancellationToken cancellationToken) {
            return GetAsync<System.Collections.Generic.ICollection<UserWithAccessPerRegionModel>>(GeolocationRoutes.UserWithAccessPerRegion, api_version, cancellationToken);
        }

        private async System.Threading.Tasks.Task<T> GetAsync<T>(string route, string api_version, System.Threading.CancellationToken cancellationToken) {
            var url = BaseUrl.TrimEnd('/') + "/" + route + "?api-version=" + System.Uri.EscapeDataString(api_version ?? "");
            using (var response = await _httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false)) {
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
            }
        }
    }

    public partial class Region {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The region's service addresses, keyed by the SDK's GeoApiServiceUrl names.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, string> Urls { get; set; }
    }

    public partial class UserWithAccessPerRegionModel {
        public string RegionId { get; set; }

        public System.Collections.Generic.ICollection<CustomerModel> Customers { get; set; }
    }

    public partial class CustomerModel {
        public System.Guid CustomerId { get; set; }

        public string Name { get; set; }
    }
}
