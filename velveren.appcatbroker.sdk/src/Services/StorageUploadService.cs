/*
 * Uploads a file through a storage upload client and retries on authentication and server errors
 * using Polly. A single policy is built in the constructor and shared by all calls. Each call's
 * company and cancellation token reach that policy through a Polly Context, so the 401 handler
 * refreshes the right token. The delegate turns HttpRequestException into a failed UploadResult,
 * so both thrown and returned failures drive the retries. Callers get an UploadResult, never an
 * exception.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Wrap;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Clients;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Providers;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace velveren.appcatbroker.sdk.Services;

/// <summary>
/// Implementation of IStorageUploadService following SOLID principles
/// Wraps IStorageUploadClient operations with resilience and authentication
/// </summary>
internal class StorageUploadService : CloudServiceBase<
    IStorageUploadClient,
    UserTokenProvider,
    CompanyInfo>, IStorageUploadService
{
    private readonly AsyncPolicyWrap<UploadResult> _resiliencePolicy;

    public StorageUploadService(
        HttpClient httpClient,
        IConfiguration configuration,
        IOptions<AppCatBrokerSdkConfig> sdkOptions,
        UserTokenProvider tokenProvider,
        ILogger<StorageUploadService> logger,
        ILogger<StorageUploadClient> storageLogger)
        : base(httpClient, configuration, sdkOptions, tokenProvider,
                (client, baseUrl) => new StorageUploadClient(client, baseUrl, storageLogger),
                logger,
                "StorageUploadApiClientConfig")
    {
        _resiliencePolicy = CreateResiliencePolicy();
    }

    private AsyncPolicyWrap<UploadResult> CreateResiliencePolicy()
    {
        // This is the outer policy. On a 401, whether thrown or carried in a returned
        // UploadResult, it retries twice with no delay, so the inner policy runs at most three
        // rounds.
        var authRetryPolicy = Policy
            .Handle<HttpRequestException>(ex => ex.StatusCode == HttpStatusCode.Unauthorized)
            .OrResult<UploadResult>(r => r.Exception is HttpRequestException hre && hre.StatusCode == HttpStatusCode.Unauthorized)
            .RetryAsync(
                retryCount: 2,
                onRetryAsync: async (outcome, retryCount, context) =>
                {
                    _logger.LogWarning("Upload failed with 401 Unauthorized. Clearing auth header, refreshing token and retrying (attempt {RetryAttempt})...", retryCount);
                    ClearAuthorizationHeader();

                    // The values come from the Context built in UploadFileAsync. If they are
                    // missing, the retry still happens, with the header cleared but no refreshed
                    // token.
                    if (context.TryGetValue("company", out var companyObject) &&
                        companyObject is CompanyInfo company &&
                        context.TryGetValue("cancellationToken", out var ctObject) &&
                        ctObject is CancellationToken ct)
                    {
                        await RefreshToken(ct, company, force: true);
                    }
                    else
                    {
                        _logger.LogError("Failed to get company info from policy context for token refresh.");
                    }
                });

        // StatusCode is nullable, so an HttpRequestException with no status, such as a connection
        // failure, compares false and is not retried. Neither policy retries a 4xx other than 401.
        var transientErrorRetryPolicy = Policy
            .Handle<HttpRequestException>(ex => ex.StatusCode >= HttpStatusCode.InternalServerError)
            .OrResult<UploadResult>(r => r.Exception is HttpRequestException hre && hre.StatusCode >= HttpStatusCode.InternalServerError)
            .WaitAndRetryAsync(
                retryCount: 3,
                sleepDurationProvider: retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                onRetry: (outcome, timespan, retryAttempt, context) =>
                {
                    // Because the delegate converts HttpRequestException into a result, the
                    // message usually comes from the result's ErrorMessage.
                    var error = outcome.Exception?.Message ?? outcome.Result?.ErrorMessage ?? "Unknown error";
                    _logger.LogWarning("Upload failed due to a transient error [Error: {error}]. Retrying in {Timespan}. Attempt {RetryAttempt}...",
                        error, timespan, retryAttempt);
                });

        // The auth policy wraps the transient one. A persistent 5xx exhausts the inner retries and
        // its result passes through the outer policy unchanged, while a 401 restarts the inner
        // policy. Alternating errors allow up to 3 × 4 = 12 client calls.
        return authRetryPolicy.WrapAsync(transientErrorRetryPolicy);
    }

    #region IStorageUploadService Implementation

    public async Task<UploadResult> UploadFileAsync(
        string fileId,
        string uploadPath,
        string completePath,
        int revisionId,
        UpdateFileType fileType,
        FileHashes fileHashes,
        ChunkUploadOptions options,
        CompanyInfo company,
        IProgress<UploadProgress>? progress = default,
        CancellationToken cancellationToken = default)
    {
        // This refresh is not forced; a forced refresh happens only in the 401 retry handler.
        await RefreshToken(cancellationToken, company);

        var policyContext = new Context
        {
            { "company", company },
            { "cancellationToken", cancellationToken }
        };

        try
        {
            return await _resiliencePolicy.ExecuteAsync(async (context, ct) => {
                try
                {
                    // The delegate just calls the API client. The policy handles failures.
                    return await _apiClient.UploadFileAsync(
                        fileId, uploadPath, completePath, revisionId, fileType,
                        fileHashes, options, progress, ct);
                }
                catch (HttpRequestException httpEx)
                {
                    // Convert exceptions that might be retried into a failed UploadResult
                    return UploadResult.CreateFailure(
                         $"File upload failed: {httpEx.Message}",
                         httpEx);
                }
            }, policyContext, cancellationToken);
        }
        catch (Exception ex)
        {
            // This is reached only by exceptions that escape the policy, such as non-HTTP errors
            // from the client, cancellation, or a failed refresh in the retry handler. Exhausted
            // retries instead return the last failed UploadResult from the policy.
            _logger.LogError(ex, "File upload failed permanently for {FilePath} after all retries.", fileHashes.FilePath);
            return UploadResult.CreateFailure(
               $"File upload failed permanently: {ex.Message}",
               ex);
        }
    }
    #endregion IStorageUploadService Implementation
}
