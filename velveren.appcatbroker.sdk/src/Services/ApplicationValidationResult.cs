using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;
using System.Collections.Generic;

namespace velveren.appcatbroker.sdk.Services;

/// <summary>
/// Result of application comprehensive size validation
/// </summary>
internal sealed class ApplicationValidationResult
{
    /// <summary>
    /// List of files being validated
    /// </summary>
    public required List<string> Files { get; init; }

    /// <summary>
    /// Total size of all files in bytes
    /// </summary>
    public required long TotalSizeBytes { get; init; }
}
