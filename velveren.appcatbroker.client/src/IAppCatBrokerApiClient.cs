namespace velveren.appcatbroker.client {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IAppCatBrokerApiClient {
        /// <summary>
        /// Get basic customer info.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CustomerInfoDto> GetCustomerInfoAsync(string api_version);

        /// <summary>
        /// Get basic customer info.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CustomerInfoDto> GetCustomerInfoAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Returns all applications that match the filter conditions.<br />
        /// On the right side you can model a Filters object, which is a list of filters.
        /// </summary>
        /// <param name="body">See the model of Filters to understand the desired object to pass in the body of the request.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProductFilterResponse> SearchApplicationsAsync(string api_version, ProductFilterRequest body);

        /// <summary>
        /// Returns all applications that match the filter conditions.<br />
        /// On the right side you can model a Filters object, which is a list of filters.
        /// </summary>
        /// <param name="body">See the model of Filters to understand the desired object to pass in the body of the request.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProductFilterResponse> SearchApplicationsAsync(string api_version, ProductFilterRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets the details of the specified application by the product id.<br />
        /// At the moment of writing there's only one product id for each app regardless of revisions/versions.
        /// </summary>
        /// <param name="productId">The product id of the application.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProductDto> GetApplicationDetailsAsync(System.Guid productId, string api_version);

        /// <summary>
        /// Gets the details of the specified application by the product id.<br />
        /// At the moment of writing there's only one product id for each app regardless of revisions/versions.
        /// </summary>
        /// <param name="productId">The product id of the application.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProductDto> GetApplicationDetailsAsync(System.Guid productId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Starts a new application draft to create a new application.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CreateApplicationDraftAsync(string api_version);

        /// <summary>
        /// Starts a new application draft to create a new application.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CreateApplicationDraftAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Starts an update draft for préviously created Custom App
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CreateUpdateDraftAsync(string api_version, ApplicationUpdateDraftRequest body);

        /// <summary>
        /// Starts an update draft for préviously created Custom App
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CreateUpdateDraftAsync(string api_version, ApplicationUpdateDraftRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Finishes the application draft and starts the task to transform it into a product in the AppCat database.
        /// </summary>
        /// <param name="body">Information about the draft to finish and the info to create the application.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteApplicationAsync(string api_version, ApplicationCompletionRequest body);

        /// <summary>
        /// Finishes the application draft and starts the task to transform it into a product in the AppCat database.
        /// </summary>
        /// <param name="body">Information about the draft to finish and the info to create the application.</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteApplicationAsync(string api_version, ApplicationCompletionRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Finishes the application update.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteUpdateAsync(string api_version, ApplicationCompletionRequest body);

        /// <summary>
        /// Finishes the application update.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ApplicationCreationResponse> CompleteUpdateAsync(string api_version, ApplicationCompletionRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Heartbeat controller for SF monitoring and notifications system.
        /// <br />While it's possible to get json representation via "Accept: Application/json" and XML via "Accept: Application/xml"
        /// <br />HTML representation doesn't appear to be natively supported and will get default JSON.
        /// <br />You should use "Accept: text/plain" to get representation of different components status in a more pleasant to eye text-based standard.
        /// </summary>
        /// <returns>By default, if there are no errors you will see "OK" message after the request is made. <br />In case of errors, http 500 code is returned with the model showing different components' errors represented in "Error:" keys.<br />If you will get a positive response, but the SF is not up, validate with the support team the proper routing of the request.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HeartbeatModel> GetHeartbeatAsync(string api_version);

        /// <summary>
        /// Heartbeat controller for SF monitoring and notifications system.
        /// <br />While it's possible to get json representation via "Accept: Application/json" and XML via "Accept: Application/xml"
        /// <br />HTML representation doesn't appear to be natively supported and will get default JSON.
        /// <br />You should use "Accept: text/plain" to get representation of different components status in a more pleasant to eye text-based standard.
        /// </summary>
        /// <returns>By default, if there are no errors you will see "OK" message after the request is made. <br />In case of errors, http 500 code is returned with the model showing different components' errors represented in "Error:" keys.<br />If you will get a positive response, but the SF is not up, validate with the support team the proper routing of the request.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HeartbeatModel> GetHeartbeatAsync(string api_version, System.Threading.CancellationToken cancellationToken);
    }
}
