using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Providers;
using velveren.appcatbroker.sdk.Repositories;
using velveren.appcatbroker.sdk.Services;

namespace velveren.appcatbroker.sdk;

/// <summary>
/// The SDK's start: registers <see cref="IAppCatBroker"/> and every service under it.
/// </summary>
public static class AppCatBrokerSdkServiceCollectionExtensions
{
    /// <summary>
    /// Registers every SDK service once, as a singleton, and binds <see cref="AppCatBrokerSdkConfig"/>
    /// from its section. Each cloud service gets an HttpClient of its own, since each sets its own
    /// Authorization header; the *ApiClientConfig sections (baseUrl, apiVersion) are read from
    /// <paramref name="configuration"/> by the services themselves.
    /// </summary>
    public static IServiceCollection AddAppCatBrokerSdk(this IServiceCollection services, IConfiguration configuration)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(configuration);

        services.AddLogging();
        services.TryAddSingleton(configuration);
        services.Configure<AppCatBrokerSdkConfig>(configuration.GetSection(nameof(AppCatBrokerSdkConfig)));

        services.AddSingleton<AadTokenProvider>();
        services.AddSingleton<UserTokenProvider>();

        AddCloudService<GeolocationService, IGeolocationService>(services);
        AddCloudService<UsersService, IUsersService>(services);
        AddCloudService<AppCatBrokerService, IAppCatBrokerService>(services);
        AddCloudService<StorageUploadService, IStorageUploadService>(services);
        AddCloudService<StorageStoreService, IStorageStoreService>(services);

        services.AddSingleton<IServiceConfigurationService, ServiceConfigurationService>();
        services.AddSingleton<ICompanyManagementService, CompanyManagementService>();
        services.AddSingleton<IApplicationValidationService, ApplicationValidationService>();
        services.AddSingleton<IFileUploadService, FileUploadService>();
        services.AddSingleton<IApplicationRepository, ApplicationRepository>();
        services.AddSingleton<IAppCatBroker, AppCatBroker>();

        return services;
    }

    /// <summary>
    /// One instance with its own HttpClient, reached both as the class (which
    /// ServiceConfigurationService takes) and as its interface.
    /// </summary>
    private static void AddCloudService<TService, TInterface>(IServiceCollection services)
        where TService : class, TInterface
        where TInterface : class
    {
        services.AddSingleton(sp => ActivatorUtilities.CreateInstance<TService>(sp, new HttpClient()));
        services.AddSingleton<TInterface>(sp => sp.GetRequiredService<TService>());
    }
}
