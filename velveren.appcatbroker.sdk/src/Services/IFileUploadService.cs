using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Services
{
    /// <summary>
    /// Service responsible for orchestrating the upload process of all files.
    /// </summary>
    internal interface IFileUploadService
    {

        /// <summary>
        /// Main method to upload a set of files.
        /// </summary>
        Task<IList<UploadResult>> UploadApplicationFilesAsync(
            IReadOnlyList<FileHashes> filesWithHashes,
            ApplicationCreationResponse applicationResponse,
            string mainFilePath,
            CompanyInfo? company,
            ChunkUploadOptions? uploadOptions = null,
            IProgress<UploadProgress>? progress = null,
            CancellationToken cancellationToken = default);
    }
}
