/*
 * Wraps each broker API call in a Result so callers receive failures as Error values instead of
 * exceptions. The constructor gives the base class a factory for the generated client. The calls
 * use the inherited _apiClient, _apiVersion and RefreshToken members. Every public call except the
 * health check goes through ExecuteApiCall. ExecuteApiCall refreshes the token for the given
 * company, runs the call, and maps any exception to an Error through BuildErrorFromStatus and
 * CleanMessage.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Providers;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace velveren.appcatbroker.sdk.Services
{
    internal class AppCatBrokerService : CloudServiceBase<IAppCatBrokerApiClient, UserTokenProvider, CompanyInfo>, IAppCatBrokerService
    {
        /// <summary>
        /// The lambda lets the base build an AppCatBrokerApiClient from the injected HttpClient and
        /// a URL the base supplies.
        /// </summary>
        public AppCatBrokerService(
            HttpClient httpClient,
            IConfiguration configuration,
            IOptions<AppCatBrokerSdkConfig> sdkOptions,
            UserTokenProvider tokenProvider,
            ILogger<AppCatBrokerService> logger)
            : base(
                httpClient,
                configuration,
                sdkOptions,
                tokenProvider,
                (client, url) => new AppCatBrokerApiClient(url, client),
                logger,
                "AppCatBrokerApiClientConfig")
        {
        }

        public Task<Result<CustomerInfoDto>> GetCustomerInfoAsync(CompanyInfo company, CancellationToken cancellationToken)
        {
            return ExecuteApiCall(
                company,
                ct => _apiClient.GetCustomerInfoAsync(_apiVersion, ct),
                "Get customer info API call failed",
                cancellationToken);
        }

        public Task<Result<ApplicationCreationResponse>> CreateApplicationDraftAsync(CompanyInfo company, CancellationToken cancellationToken)
        {
            return ExecuteApiCall(
                company,
                ct => _apiClient.CreateApplicationDraftAsync(_apiVersion, ct),
                "Application draft creation API call failed",
                cancellationToken);
        }

        public Task<Result<ApplicationCreationResponse>> CreateUpdateDraftAsync(ApplicationUpdateDraftRequest request, CompanyInfo company, CancellationToken cancellationToken)
        {
            return ExecuteApiCall(
                company,
                ct => _apiClient.CreateUpdateDraftAsync(_apiVersion, request, ct),
                "Update draft creation API call failed",
                cancellationToken);
        }

        public Task<Result<ApplicationCreationResponse>> CompleteApplicationAsync(ApplicationCompletionRequest request, CompanyInfo company, CancellationToken cancellationToken)
        {
            return ExecuteApiCall(
                company,
                ct => _apiClient.CompleteApplicationAsync(_apiVersion, request, ct),
                "Application completion API call failed",
                cancellationToken);
        }

        public Task<Result<ApplicationCreationResponse>> CompleteUpdateAsync(ApplicationCompletionRequest request, CompanyInfo company, CancellationToken cancellationToken)
        {
            return ExecuteApiCall(
                company,
                ct => _apiClient.CompleteUpdateAsync(_apiVersion, request, ct),
                "Application update completion API call failed",
                cancellationToken);
        }

        public Task<Result<ProductFilterResponse>> SearchApplicationsAsync(ProductFilterRequest filterRequest, CompanyInfo company, CancellationToken cancellationToken)
        {
            return ExecuteApiCall(
                company,
                ct => _apiClient.SearchApplicationsAsync(_apiVersion, filterRequest, ct),
                "Application search API call failed",
                cancellationToken);
        }

        /// <summary>
        /// Unlike the other calls, the product id is passed to the client ahead of the API version.
        /// </summary>
        public Task<Result<ProductDto>> GetApplicationDetailsAsync(Guid productId, CompanyInfo selectedCompany, CancellationToken cancellationToken)
        {
            return ExecuteApiCall(
                selectedCompany,
                ct => _apiClient.GetApplicationDetailsAsync(productId, _apiVersion, ct),
                "Get application details API call failed",
                cancellationToken);
        }

        /// <summary>
        /// Never returns a Failure. Any exception, including cancellation or a token refresh error,
        /// yields Success(false) and is logged only at Debug level. When nothing is thrown, the
        /// sole test is whether the heartbeat is non-null.
        /// </summary>
        public async Task<Result<bool>> IsServiceHealthyAsync(CompanyInfo company, CancellationToken cancellationToken)
        {
            try
            {
                await RefreshToken(cancellationToken, company, false);
                var heartbeat = await _apiClient.GetHeartbeatAsync(_apiVersion, cancellationToken);
                var isHealthy = heartbeat != null;
                return Result<bool>.Success(isHealthy);
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Health check failed - service is not healthy");
                return Result<bool>.Success(false);
            }
        }

        /// <summary>
        /// Funnels every broker call through one token refresh and one error mapping. The lambda
        /// receives the caller's token, so each public method only supplies the client call and a
        /// fallback message. Only the last catch block logs. The two ApiException branches return
        /// their Error without logging.
        /// </summary>
        private async Task<Result<T>> ExecuteApiCall<T>(
            CompanyInfo company,
            Func<CancellationToken, Task<T>> apiCall,
            string defaultFailureMessage,
            CancellationToken cancellationToken)
        {
            try
            {
                // The token is refreshed before every call, so each request runs with credentials
                // for the company passed in.
                await RefreshToken(cancellationToken, company, false);
                var response = await apiCall(cancellationToken);
                return Result<T>.Success(response);
            }
            catch (ApiException<string> apiEx)
            {
                // Falls back from Result to Response to the default. For example, Result "  " and
                // Response "\"Name taken\"" give the message Name taken.
                var message = CleanMessage(apiEx.Result) ?? CleanMessage(apiEx.Response) ?? defaultFailureMessage;
                var error = BuildErrorFromStatus(apiEx.StatusCode, message, apiEx);
                return Result<T>.Failure(error);
            }
            catch (ApiException apiEx)
            {
                var error = MapApiException(apiEx, defaultFailureMessage);
                return Result<T>.Failure(error);
            }
            catch (Exception ex)
            {
                // Exceptions that carry no status code are classified by type. Anything
                // unrecognised becomes an unexpected error that wraps the exception.
                _logger.LogError(ex, defaultFailureMessage);
                var error = ex switch
                {
                    HttpRequestException => Error.NetworkError($"Network error: {defaultFailureMessage}", ex),
                    UnauthorizedAccessException => Error.AuthenticationError($"Authentication failed: {defaultFailureMessage}"),
                    OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED", $"{defaultFailureMessage} was cancelled"),
                    _ => Error.UnexpectedError(defaultFailureMessage, ex)
                };
                return Result<T>.Failure(error);
            }
        }

        private Error MapApiException(ApiException apiEx, string defaultMessage)
        {
            var message = CleanMessage(apiEx.Response) ?? defaultMessage;
            return BuildErrorFromStatus(apiEx.StatusCode, message, apiEx);
        }

        private static Error BuildErrorFromStatus(int statusCode, string message, Exception ex)
        {
            // For example, 422 becomes a validation error, 409 a CONFLICT business error, and 503
            // or any unlisted code such as 418 an unexpected error carrying the exception.
            return statusCode switch
            {
                400 or 422 => Error.ValidationError(message),
                401 => Error.AuthenticationError(message),
                403 => Error.AuthorizationError(message),
                404 => Error.BusinessError("NOT_FOUND", message),
                409 => Error.BusinessError("CONFLICT", message),
                > 499 and < 600 => Error.UnexpectedError(message, ex),
                _ => Error.UnexpectedError(message, ex)
            };
        }

        private static string? CleanMessage(string? message)
        {
            // Whitespace-only or null input gives null, which lets the ?? chains above fall
            // through. Otherwise outer whitespace is trimmed first, then surrounding double
            // quotes, so " \"Bad\" " becomes Bad.
            return string.IsNullOrWhiteSpace(message)
                ? null
                : message.Trim().Trim('"');
        }
    }
}
