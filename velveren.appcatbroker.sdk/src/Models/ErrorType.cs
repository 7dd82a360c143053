namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Categorizes error types for granular client handling.
/// </summary>
public enum ErrorType
{
    /// <summary>
    /// Unknown or unclassified error.
    /// </summary>
    Unknown,

    /// <summary>
    /// Input validation failed (e.g., empty file path, invalid argument).
    /// </summary>
    Validation,

    /// <summary>
    /// Authentication failure (e.g., token acquisition, invalid credentials).
    /// </summary>
    Authentication,

    /// <summary>
    /// Authorization failure (e.g., insufficient permissions, role not assigned).
    /// </summary>
    Authorization,

    /// <summary>
    /// Network or infrastructure error (e.g., connectivity, timeout, DNS resolution).
    /// </summary>
    Network,

    /// <summary>
    /// Business logic error (e.g., app not found, conflict, domain-specific validation).
    /// </summary>
    Business,

    /// <summary>
    /// Configuration error (e.g., missing required settings, invalid configuration).
    /// </summary>
    Configuration,

    /// <summary>
    /// Unexpected or unhandled error.
    /// </summary>
    Unexpected
}
