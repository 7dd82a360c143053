namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Enum for API endpoints available in the VELVEREN platform.
/// </summary>
public enum GeoApiServiceUrl
{
    /// <summary>
    /// Member names are used as written, in camel case, and their order defines the underlying
    /// integer values, so inserting or reordering changes those values.
    /// </summary>
    usersBaseUrl,
    customersBaseUrl,
    applicationsBaseUrl,
    appCatBrokerBaseUrl,
    storageUploadBaseUrl,
    storageStoreBaseUrl,
    settingsBaseUrl,
    intunesyncBaseUrl,
    auditBaseUrl,
    webuinotificationsUrl,
    mailBaseUrl,
    intuneInventoryBaseUrl,
    migrationBaseUrl
}
