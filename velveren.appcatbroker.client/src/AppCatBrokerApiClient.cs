namespace velveren.appcatbroker.client {
    using System = global::System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Calls the catalogue API at BaseUrl over the HttpClient it is given, whose default headers
    /// (API key, bearer token) go with every request. Bodies are JSON in camel case, enums by their
    /// EnumMember names. A response outside 2xx throws ApiException&lt;string&gt; when its body is
    /// a JSON string (the server's message), else ApiException.
    /// </summary>
    public partial class AppCatBrokerApiClient : IAppCatBrokerApiClient {
        /// <summary>
        /// The JSON form of every body, shared with the cloud server that stands in for this API.
        /// </summary>
        public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = { new StringEnumConverter() },
        };

        private readonly System.Net.Http.HttpClient _httpClient;

        public AppCatBrokerApiClient(string baseUrl, System.Net.Http.HttpClient httpClient) {
            BaseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public string BaseUrl { get; set; }

        public System.Threading.Tasks.Task<CustomerInfoDto> GetCustomerInfoAsync(string api_version) {
            return GetCustomerInfoAsync(api_version, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<CustomerInfoDto> GetCustomerInfoAsync(string api_version, System.Threading.CancellationToken cancellationToken) {
            return SendAsync<CustomerInfoDto>(System.Net.Http.HttpMethod.Get, AppCatBrokerRoutes.CustomerInfo, api_version, null, cancellationToken);
        }

        public System.Threading.Tasks.Task<ProductFilterResponse> SearchApplicationsAsync(string api_version, ProductFilterRequest body) {
            return SearchApplicationsAsync(api_version, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<ProductFilterResponse> SearchApplicationsAsync(string api_version, ProductFilterRequest body, System.Threading.CancellationToken cancellationToken) {
            return SendAsync<ProductFilterResponse>(System.Net.Http.HttpMethod.Post, AppCatBrokerRoutes.SearchApplications, api_version, body, cancellationToken);
        }

        public System.Threading.Tasks.Task<ProductDto> GetApplicationDetailsAsync(System.Guid productId, string api_version) {
            return GetApplicationDetailsAsync(productId, api_version, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<ProductDto> GetApplicationDetailsAsync(System.Guid productId, string api_version, System.Threading.CancellationToken cancellationToken) {
            var route = AppCatBrokerRoutes.ApplicationDetails.Replace("{productId}", productId.ToString());
            return SendAsync<ProductDto>(System.Net.Http.HttpMethod.Get, route, api_version, null, cancellationToken);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CreateApplicationDraftAsync(string api_version) {
            return CreateApplicationDraftAsync(api_version, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CreateApplicationDraftAsync(string api_version, System.Threading.CancellationToken cancellationToken) {
            return SendAsync<ApplicationCreationResponse>(System.Net.Http.HttpMethod.Post, AppCatBrokerRoutes.ApplicationDraft, api_version, null, cancellationToken);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CreateUpdateDraftAsync(string api_version, ApplicationUpdateDraftRequest body) {
            return CreateUpdateDraftAsync(api_version, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CreateUpdateDraftAsync(string api_version, ApplicationUpdateDraftRequest body, System.Threading.CancellationToken cancellationToken) {
            return SendAsync<ApplicationCreationResponse>(System.Net.Http.HttpMethod.Post, AppCatBrokerRoutes.UpdateDraft, api_version, body, cancellationToken);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteApplicationAsync(string api_version, ApplicationCompletionRequest body) {
            return CompleteApplicationAsync(api_version, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteApplicationAsync(string api_version, ApplicationCompletionRequest body, System.Threading.CancellationToken cancellationToken) {
            return SendAsync<ApplicationCreationResponse>(System.Net.Http.HttpMethod.Post, AppCatBrokerRoutes.CompleteApplication, api_version, body, cancellationToken);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteUpdateAsync(string api_version, ApplicationCompletionRequest body) {
            return CompleteUpdateAsync(api_version, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteUpdateAsync(string api_version, ApplicationCompletionRequest body, System.Threading.CancellationToken cancellationToken) {
            return SendAsync<ApplicationCreationResponse>(System.Net.Http.HttpMethod.Post, AppCatBrokerRoutes.CompleteUpdate, api_version, body, cancellationToken);
        }

        public System.Threading.Tasks.Task<HeartbeatModel> GetHeartbeatAsync(string api_version) {
            return GetHeartbeatAsync(api_version, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<HeartbeatModel> GetHeartbeatAsync(string api_version, System.Threading.CancellationToken cancellationToken) {
            return SendAsync<HeartbeatModel>(System.Net.Http.HttpMethod.Get, AppCatBrokerRoutes.Heartbeat, api_version, null, cancellationToken);
        }

        private async System.Threading.Tasks.Task<T> SendAsync<T>(System.Net.Http.HttpMethod method, string route, string api_version, object body, System.Threading.CancellationToken cancellationToken) {
            var url = BaseUrl.TrimEnd('/') + "/" + route + "?api-version=" + System.Uri.EscapeDataString(api_version ?? "");
            using (var request = new System.Net.Http.HttpRequestMessage(method, url)) {
                if (body != null) {
                    request.Content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(body, JsonSettings), System.Text.Encoding.UTF8, "application/json");
                }
                request.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                using (var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false)) {
                    var status = (int)response.StatusCode;
                    var text = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
                    if (response.IsSuccessStatusCode) {
                        try {
                            return JsonConvert.DeserializeObject<T>(text, JsonSettings);
                        }
                        catch (JsonException exception) {
                            throw new ApiException("Could not deserialize the response body.", status, text, exception);
                        }
                    }

                    string message = null;
                    try {
                        message = JsonConvert.DeserializeObject<string>(text, JsonSettings);
                    }
                    catch (JsonException) {
                    }
                    if (message != null) {
                        throw new ApiException<string>("The HTTP status code of the response was not expected (" + status + ").", status, text, message, null);
                    }
                    throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, text, null);
                }
            }
        }
    }
}
