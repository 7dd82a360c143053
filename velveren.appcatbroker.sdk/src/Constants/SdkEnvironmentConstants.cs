namespace velveren.appcatbroker.sdk.Constants;

/// <summary>
/// SDK environment constants.
/// </summary>
internal static class SdkEnvironmentConstants
{
    /// <summary>
    /// OAuth 2.0 application (client) ID.
    /// </summary>
    public const string ClientId = "00000000-0000-0000-0000-000000000000";

    /// <summary>
    /// OAuth 2.0 scope for AppCat Broker API.
    /// </summary>
    public const string Scope = "http://vendor.example/cloud-prod/user_impersonation";

    /// <summary>
    /// API version used by the SDK.
    /// </summary>
    public const string DefaultApiVersion = "1.0";

    /// <summary>
    /// Maximum file size that can be uploaded in a single request (32 MB).
    /// </summary>
    public const long MaxSingleFileUploadSize = 33_554_432;

    /// <summary>
    /// Base URL for the portal operations.
    /// </summary>
    public const string PortalUrl = "https://portal.vendor.example";

    /// <summary>
    /// Maximum number of files that can be uploaded per single application or update.
    /// </summary>
    public const int MaxFilesPerApplicationUpload = 1000;
}
