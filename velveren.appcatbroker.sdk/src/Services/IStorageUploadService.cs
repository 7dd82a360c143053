/*
 * Declares the contract for uploading one file to storage with chunking options, hashes, revision
 * and file type, together with connection checks, token clearing and base-address setup.
 */
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;


namespace velveren.appcatbroker.sdk.Services
{
    internal interface IStorageUploadService
    {
        /// <summary>
        /// Progress reporting and cancellation are optional and default to none.
        /// </summary>
        Task<UploadResult> UploadFileAsync(
            string fileId,
            string uploadPath,
            string completePath,
            int revisionId,
            UpdateFileType fileType,
            FileHashes fileHashes,
            ChunkUploadOptions options,
            CompanyInfo? company,
            IProgress<UploadProgress>? progress = null,
            CancellationToken cancellationToken = default);

        void ClearToken();

        Task<bool> IsConnected(CancellationToken cancellationToken, CompanyInfo? company);
        void SetBaseUri(string baseUrl);
    }
}
