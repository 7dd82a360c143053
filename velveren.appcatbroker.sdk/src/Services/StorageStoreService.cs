/*
 * Uploads icons to a storage store API and checks whether that API is reachable, returning
 * outcomes as Result values so callers receive failures as data instead of exceptions. The base
 * class gets the HttpClient, configuration, token provider and a lambda that builds a
 * StorageStoreClient from an HttpClient and base URL. The methods then work through the base's
 * _apiClient, _logger, RefreshToken and IsConnected. Each call names the CompanyInfo it acts for,
 * and the token is refreshed for that company before the client is used.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Polly;
using velveren.appcatbroker.sdk.Clients;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Providers;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace velveren.appcatbroker.sdk.Services;

/// <summary>
/// Implementation of IStorageStoreService following SOLID principles.
/// Wraps IStorageStoreClient operations with resilience and authentication.
/// </summary>
internal class StorageStoreService : CloudServiceBase<
    IStorageStoreClient,
    UserTokenProvider,
    CompanyInfo>, IStorageStoreService
{
    #region Constructor

    public StorageStoreService(
        HttpClient httpClient,
        IConfiguration configuration,
        IOptions<AppCatBrokerSdkConfig> sdkOptions,
        UserTokenProvider tokenProvider,
        ILogger<StorageStoreService> logger)
        : base(httpClient, configuration, sdkOptions, tokenProvider,
              (client, baseUrl) => new StorageStoreClient(client, baseUrl),
              logger,
              "StorageStoreApiClientConfig")
    {
    }

    #endregion Constructor

    #region IStorageStoreService Implementation

    public async Task<Result<string>> UploadIconAsync(string filePath, CompanyInfo company,
        CancellationToken cancellationToken)
    {
        try
        {
            // Refresh token for this specific company if needed
            await RefreshToken(cancellationToken, company);
            var iconKey = await _apiClient.UploadIconAsync(filePath, cancellationToken);

            return Result<string>.Success(iconKey);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to upload icon from {FilePath}", filePath);

            // Type patterns match subclasses and are tested in order. TaskCanceledException, which
            // HttpClient also throws on a timeout, therefore lands in the cancellation case, and
            // an IOException other than FileNotFoundException falls through to UnexpectedError.
            // Cancellation is returned as a failure, not rethrown.
            var error = ex switch
            {
                FileNotFoundException => Error.ValidationError($"Icon file not found: {filePath}"),
                UnauthorizedAccessException => Error.AuthenticationError("Authentication failed during icon upload"),
                HttpRequestException => Error.NetworkError("Network error during icon upload", ex),
                OperationCanceledException => Error.BusinessError("OPERATION_CANCELLED", "Icon upload was cancelled"),
                _ => Error.UnexpectedError("Icon upload failed", ex)
            };

            return Result<string>.Failure(error);
        }
    }

    public async Task<Result<bool>> IsConnectedAsync(CancellationToken cancellationToken, CompanyInfo company)
    {
        try
        {
            // Every exception, cancellation included, becomes Success(false) and is logged only at
            // Debug level, so a caller cannot tell an error apart from a plain disconnected state.
            var isConnected = await IsConnected(cancellationToken, company);
            return Result<bool>.Success(isConnected);
        }
        catch (Exception ex)
        {
            _logger.LogDebug(ex, "Connection check failed");
            // Return success with false for connection checks to avoid exceptions in dashboard logic
            return Result<bool>.Success(false);
        }
    }

    #endregion IStorageStoreService Implementation
}
