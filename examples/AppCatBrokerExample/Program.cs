// The SDK's example: against the cloud server, lists the companies, selects the first, checks health,
// creates an application from a folder and its primary installer, finds it by name, reads its
// details, updates it from the same folder, and clears authentication.
//
//     dotnet run --project examples/AppCatBrokerExample -- <folder> <primary installer file>
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Services;

// Exactly two arguments are expected, the folder and the primary installer file; any other count
// prints the usage line and ends the run with exit code 1.
if (args.Length != 2)
{
    Console.WriteLine("Usage: AppCatBrokerExample <folder> <primary installer file>");
    return 1;
}

// The settings file is looked up in the build output folder (AppContext.BaseDirectory), not the
// working directory, so a run started elsewhere still finds it; since it is not marked optional, a
// missing file makes Build throw.
var configuration = new ConfigurationBuilder()
    .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
    .Build();
// The provider is disposed when the program ends, and with it the disposable services it created.
using var provider = new ServiceCollection().AddAppCatBrokerSdk(configuration).BuildServiceProvider();
var broker = provider.GetRequiredService<IAppCatBroker>();

// Error is read only when IsSuccess is false, so a successful result prints just "ok".
string Describe(Result result) => result.IsSuccess ? "ok" : $"failed: {result.Error!.ErrorType} {result.Error.Code}: {result.Error.Message}";

var companies = await broker.GetAvailableCompaniesAsync();
Console.WriteLine($"Companies: {Describe(companies)}");
// An empty list also ends the run, because the first company is selected next.
if (companies.IsFailure || companies.Value!.Count == 0)
{
    return 1;
}

foreach (var company in companies.Value)
{
    Console.WriteLine($"  {company.CompanyName} ({company.CustomerId}), region {company.RegionId}");
}

// Only the selection's result is printed, so a failed selection does not stop the run.
var selected = companies.Value[0];
Console.WriteLine($"Select {selected.CompanyName}: {Describe(await broker.SetSelectedCompanyAsync(selected))}");

var healthy = await broker.IsServiceHealthyAsync();
Console.WriteLine($"Service healthy: {healthy.Value}");

var folder = args[0];
var primaryInstaller = args[1];
// The installer's file name without extension, then the UTC time to the second: setup.msi gives
// "setup " and fourteen digits, so runs in different seconds create different names, and the
// search below looks for this exact name.
var displayName = $"{Path.GetFileNameWithoutExtension(primaryInstaller)} {DateTime.UtcNow:yyyyMMddHHmmss}";
var created = await broker.CreateApplicationAsync(new ApplicationMetadata
{
    DisplayName = displayName,
    FolderPath = folder,
    PrimaryInstallerFile = primaryInstaller,
    Publisher = "Example publisher"
});
Console.WriteLine($"Create '{displayName}': {Describe(created)}");
if (created.IsFailure)
{
    return 1;
}

Console.WriteLine($"  product {created.Value!.ProductId}, update {created.Value.UpdateId}, {created.Value.FilesUploaded} files, {created.Value.TotalBytesUploaded} bytes");

var found = await broker.SearchApplicationsAsync(new ProductFilterRequest { DisplayNameSearchString = displayName });
Console.WriteLine($"Search '{displayName}': {Describe(found)}");
// On failure Value can be null, and the loop then goes over an empty list.
foreach (var product in found.Value?.Products ?? [])
{
    Console.WriteLine($"  {product.DisplayName}: product {product.ProductId}");
}

var details = await broker.GetApplicationDetailsAsync(created.Value.ProductId);
Console.WriteLine($"Details: {Describe(details)}");
if (details.IsFailure)
{
    return 1;
}

Console.WriteLine($"  {details.Value!.DisplayName}: {details.Value.InstallerType}, update {details.Value.UpdateId}, revision {details.Value.RevisionId}");

// The product and update ids come from the details just read, not from the creation result.
var updated = await broker.UpdateApplicationAsync(new ApplicationUpdateMetadata
{
    ProductId = details.Value.ProductId,
    UpdateId = details.Value.UpdateId,
    FolderPath = folder,
    PrimaryInstallerFile = primaryInstaller
});
Console.WriteLine($"Update: {Describe(updated)}");
// A failed update prints only its error; it still reaches the steps below and sets the exit code
// at the end.
if (updated.IsSuccess)
{
    Console.WriteLine($"  update {updated.Value!.UpdateId}, {updated.Value.FilesUploaded} files, {updated.Value.TotalBytesUploaded} bytes");
}

Console.WriteLine($"Clear authentication: {Describe(await broker.ClearAuthenticationAsync())}");
Console.WriteLine($"Selected company after clearing: {broker.GetSelectedCompany()?.CompanyName ?? "none"}");
// Exit code 0 only when the update succeeded, since every earlier failure has already returned 1.
return updated.IsSuccess ? 0 : 1;
