namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// The SDK's settings, bound from the "AppCatBrokerSdkConfig" configuration section.
/// </summary>
public class AppCatBrokerSdkConfig
{
    /// <summary>
    /// Sent as x-vendor-api-key with every request; required.
    /// </summary>
    public string? VendorApiKey { get; set; }

    /// <summary>
    /// Sent as x-api-key by debug builds.
    /// </summary>
    public string? DebugApiKey { get; set; }
}
