namespace velveren.appcatbroker.client {
    /// <summary>
    /// The catalogue API's routes, relative to the client's BaseUrl, with the verb each one takes.
    /// AppCatBrokerApiClient calls them and the cloud server in stubs/VelverenCloud serves them.
    /// Every call also carries the api-version query parameter.
    /// </summary>
    public static class AppCatBrokerRoutes {
        /// <summary>GET: CustomerInfoDto.</summary>
        public const string CustomerInfo = "api/appcat/customer-info";

        /// <summary>POST ProductFilterRequest: ProductFilterResponse.</summary>
        public const string SearchApplications = "api/appcat/applications/search";

        /// <summary>GET: ProductDto; {productId} is the product's Guid.</summary>
        public const string ApplicationDetails = "api/appcat/applications/{productId}";

        /// <summary>POST, no body: ApplicationCreationResponse.</summary>
        public const string ApplicationDraft = "api/appcat/applications/draft";

        /// <summary>POST ApplicationUpdateDraftRequest: ApplicationCreationResponse.</summary>
        public const string UpdateDraft = "api/appcat/applications/update-draft";

        /// <summary>POST ApplicationCompletionRequest: ApplicationCreationResponse.</summary>
        public const string CompleteApplication = "api/appcat/applications/complete";

        /// <summary>POST ApplicationCompletionRequest: ApplicationCreationResponse.</summary>
        public const string CompleteUpdate = "api/appcat/applications/update-complete";

        /// <summary>GET: HeartbeatModel.</summary>
        public const string Heartbeat = "api/appcat/heartbeat";
    }
}
