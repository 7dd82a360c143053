namespace velveren.appcatbroker.sdk.Helpers;

/// <summary>
/// Joins URL parts.
/// </summary>
internal static class UrlHelper
{
    /// <summary>
    /// Joins a base URL and a relative path with exactly one slash between them.
    /// </summary>
    public static string CombineUrl(string baseUrl, string path)
        => $"{baseUrl.TrimEnd('/')}/{path.TrimStart('/')}";
}
