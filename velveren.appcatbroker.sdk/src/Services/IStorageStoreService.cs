using velveren.appcatbroker.sdk.Models;

namespace velveren.appcatbroker.sdk.Services
{
    /// <summary>
    /// Service responsible for managing icon operations in storage store
    /// </summary>
    internal interface IStorageStoreService
    {
        /// <summary>
        /// Uploads an icon to storage
        /// </summary>
        Task<Result<string>> UploadIconAsync(string filePath, CompanyInfo? company, CancellationToken cancellationToken);

        /// <summary>
        /// Discards the cached token, for instance after the selected company changes.
        /// </summary>
        void ClearToken();

        /// <summary>
        /// Unlike the other connection checks, this one returns a Result, and its cancellation
        /// token comes before the company.
        /// </summary>
        Task<Result<bool>> IsConnectedAsync(CancellationToken cancellationToken, CompanyInfo? company);
        void SetBaseUri(string baseUrl);
    }
}
