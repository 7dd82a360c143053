using System.Net.Http.Headers;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Helpers;

/// <summary>
/// Builds upload requests and checks upload responses.
/// </summary>
internal static class HttpHelper
{
    /// <summary>
    /// A multipart form holding the whole file as "file" and the fields the storage service files
    /// it under, named as in the chunked upload's complete call.
    /// </summary>
    public static async Task<MultipartFormDataContent> CreateSingleFileUploadFormData(
        FileHashes fileHashes, string fileId, int? revisionId, UpdateFileType? fileType, string correlationId)
    {
        var form = new MultipartFormDataContent
        {
            { new StringContent(fileId), "updateId" },
            { new StringContent(fileHashes.RelativePath), "fileName" },
            { new StringContent(((int)(fileType ?? UpdateFileType.Unspecified)).ToString()), "fileType" },
            { new StringContent(fileHashes.Sha1Hex), "sha1Hash" },
            { new StringContent(fileHashes.Sha256Hex), "sha256Hash" },
            { new StringContent(fileHashes.ScupDigest), "scupDigest" },
            { new StringContent(correlationId), "correlationId" }
        };
        if (revisionId.HasValue)
        {
            form.Add(new StringContent(revisionId.Value.ToString()), "revisionId");
        }

        var file = new ByteArrayContent(await File.ReadAllBytesAsync(fileHashes.FilePath));
        file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        form.Add(file, "file", fileHashes.FileName);
        return form;
    }

    /// <summary>
    /// Throws an HttpRequestException carrying the status code and the response body when the
    /// response is not a success, so retry policies can tell the status.
    /// </summary>
    public static async Task ValidateResponseAsync(HttpResponseMessage response, string operation, CancellationToken cancellationToken)
    {
        if (response.IsSuccessStatusCode)
        {
            return;
        }

        var body = await response.Content.ReadAsStringAsync(cancellationToken);
        throw new HttpRequestException(
            $"The {operation} failed with status {(int)response.StatusCode} ({response.StatusCode}): {body}",
            null,
            response.StatusCode);
    }
}
