using System.Reflection;

namespace velveren.appcatbroker.sdk.Helpers;

/// <summary>
/// Builds the User-Agent that the SDK sends.
/// </summary>
internal static class UserAgentHelper
{
    /// <summary>
    /// The SDK assembly's name and version, e.g. "velveren.appcatbroker.sdk/1.0.0.0".
    /// </summary>
    public static string GetUserAgentForExecutingAssembly()
    {
        var name = Assembly.GetExecutingAssembly().GetName();
        return $"{name.Name}/{name.Version}";
    }
}
