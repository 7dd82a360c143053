namespace velveren.appcatbroker.sdk.Clients;

/// <summary>
/// Client for managing entity icons via the Storage/Store service.
/// </summary>
internal interface IStorageStoreClient
{
    /// <summary>
    /// Upload an icon file (BMP/PNG) for an entity. Returns the storage URI, or null if the service doesn't provide one.
    /// </summary>
    Task<string?> UploadIconAsync(string filePath, CancellationToken cancellationToken = default);
}
