using System.Net.Http.Headers;
using System.Text.Json;
using velveren.appcatbroker.sdk.Helpers;

namespace velveren.appcatbroker.sdk.Clients;

/// <summary>
/// Client of the Storage/Store service: POST {BaseUrl}/icons with the icon as the multipart part
/// "file"; the service answers {"key": "..."}.
/// </summary>
internal class StorageStoreClient : IStorageStoreClient
{
    private readonly HttpClient _httpClient;
    private string _baseUrl;

    public StorageStoreClient(HttpClient httpClient, string baseUrl)
    {
        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _baseUrl = baseUrl ?? throw new ArgumentNullException(nameof(baseUrl));
    }

    /// <summary>
    /// Settable so the service can point the client at the selected company's region.
    /// </summary>
    public string BaseUrl
    {
        get => _baseUrl;
        set => _baseUrl = value ?? throw new ArgumentNullException(nameof(value));
    }

    /// <inheritdoc />
    public async Task<string?> UploadIconAsync(string filePath, CancellationToken cancellationToken = default)
    {
        var icon = new ByteArrayContent(await File.ReadAllBytesAsync(filePath, cancellationToken));
        icon.Headers.ContentType = new MediaTypeHeaderValue(
            Path.GetExtension(filePath).Equals(".bmp", StringComparison.OrdinalIgnoreCase) ? "image/bmp" : "image/png");
        using var form = new MultipartFormDataContent { { icon, "file", Path.GetFileName(filePath) } };

        using var response = await _httpClient.PostAsync(UrlHelper.CombineUrl(_baseUrl, "icons"), form, cancellationToken);
        await HttpHelper.ValidateResponseAsync(response, $"icon upload for {filePath}", cancellationToken);

        using var body = JsonDocument.Parse(await response.Content.ReadAsStringAsync(cancellationToken));
        return body.RootElement.TryGetProperty("key", out var key) ? key.GetString() : null;
    }
}
