// Stand-in for the vendor's catalogue service (AppCat broker): customer info with the data file's
// limits and the usage computed from the stored products, search, details, application and update
// drafts, their completion once every listed file has arrived whole, and the heartbeat.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using velveren.appcatbroker.client;

namespace VelverenCloud
{
    internal static class CatalogueEndpoints
    {
        private const double BytesPerMb = 1024.0 * 1024.0;

        /// <summary>
        /// An async handler keeps a block body: an async expression lambda taking only the
        /// HttpContext would bind as a RequestDelegate and its result would be dropped.
        /// </summary>
        public static void Map(RouteGroupBuilder customers, CloudState state)
        {
            customers.MapGet(AppCatBrokerRoutes.CustomerInfo, (HttpContext http) =>
            {
                var customer = CloudServer.CustomerOf(http);
                var products = state.ProductsOf(customer);
                return CloudServer.Json(new CustomerInfoDto
                {
                    Limits = customer.Limits,
                    LimitsProgress = new CustomerLimitsDto
                    {
                        CustomAppSizeMb = products.Select(p => p.SizeBytes).DefaultIfEmpty(0).Max() / BytesPerMb,
                        TotalSizeMb = products.Sum(p => p.SizeBytes) / BytesPerMb,
                        CustomAppsNumber = products.Count,
                    },
                });
            });

            customers.MapPost(AppCatBrokerRoutes.SearchApplications, async (HttpContext http) =>
            {
                var search = (await CloudServer.ReadAsync<ProductFilterRequest>(http.Request))?.DisplayNameSearchString ?? "";
                return CloudServer.Json(new ProductFilterResponse
                {
                    Products = state.ProductsOf(CloudServer.CustomerOf(http))
                        .Where(p => p.Dto.DisplayName.Contains(search, StringComparison.OrdinalIgnoreCase))
                        .Select(p => p.Dto).ToList(),
                });
            });

            customers.MapGet(AppCatBrokerRoutes.ApplicationDetails, (Guid productId, HttpContext http) =>
                state.FindProduct(CloudServer.CustomerOf(http), productId) is Product product
                    ? CloudServer.Json(product.Dto)
                    : CloudServer.Fail(404, $"Product {productId} not found"));

            customers.MapPost(AppCatBrokerRoutes.ApplicationDraft, (HttpContext http) =>
                CloudServer.Json(state.OpenDraft(CloudServer.CustomerOf(http), Guid.NewGuid(), 1, isUpdate: false)));

            customers.MapPost(AppCatBrokerRoutes.UpdateDraft, async (HttpContext http) =>
            {
                var customer = CloudServer.CustomerOf(http);
                var request = await CloudServer.ReadAsync<ApplicationUpdateDraftRequest>(http.Request);
                var product = request == null ? null : state.FindProduct(customer, request.ProductId);
                return product == null
                    ? CloudServer.Fail(404, $"Product {request?.ProductId} not found")
                    : CloudServer.Json(state.OpenDraft(customer, product.Dto.ProductId, product.Dto.RevisionId + 1, isUpdate: true));
            });

            customers.MapPost(AppCatBrokerRoutes.CompleteApplication, async (HttpContext http) =>
            {
                return Complete(state, CloudServer.CustomerOf(http), await CloudServer.ReadAsync<ApplicationCompletionRequest>(http.Request), isUpdate: false);
            });

            customers.MapPost(AppCatBrokerRoutes.CompleteUpdate, async (HttpContext http) =>
            {
                return Complete(state, CloudServer.CustomerOf(http), await CloudServer.ReadAsync<ApplicationCompletionRequest>(http.Request), isUpdate: true);
            });

            customers.MapGet(AppCatBrokerRoutes.Heartbeat, () => CloudServer.Json(new { status = "OK" }));
        }

        /// <summary>
        /// Creates the draft's product, or updates it for an update draft, once every listed file
        /// has arrived with its size and SHA-256; its InstallerType comes from the primary file.
        /// </summary>
        private static IResult Complete(CloudState state, CustomerData customer, ApplicationCompletionRequest request, bool isUpdate)
        {
            var draft = request == null ? null : state.FindDraft(customer, request.UpdateId);
            if (draft == null || draft.IsUpdate != isUpdate)
            {
                return CloudServer.Fail(404, $"Draft {request?.UpdateId} not found");
            }
            if (request.ProductId != draft.Response.ProductId || request.RevisionId != draft.Response.RevisionId)
            {
                return CloudServer.Fail(400, "The product or revision does not match the draft's");
            }
            if (request.Files == null || request.Files.Count == 0)
            {
                return CloudServer.Fail(400, "No files are listed");
            }
            foreach (var file in request.Files)
            {
                if (!state.Files.TryGetValue((request.UpdateId, file.FileName), out var stored))
                {
                    return CloudServer.Fail(400, $"File {file.FileName} has not been uploaded");
                }
                if (stored.Size != file.FileSize || !string.Equals(stored.Sha256, file.Sha256Hash, StringComparison.OrdinalIgnoreCase))
                {
                    return CloudServer.Fail(400, $"File {file.FileName} did not arrive whole: its size or SHA-256 differs");
                }
            }
            var primary = request.Files.Where(f => f.FileType == UpdateFileType.Installation).ToList();
            if (primary.Count != 1)
            {
                return CloudServer.Fail(400, "Exactly one file must be the primary installer");
            }

            lock (state)
            {
                Product product;
                if (isUpdate)
                {
                    product = state.FindProduct(customer, request.ProductId);
                }
                else if (string.IsNullOrWhiteSpace(request.DisplayName))
                {
                    return CloudServer.Fail(400, "A display name is required");
                }
                else if (state.ProductsOf(customer).Any(p => string.Equals(p.Dto.DisplayName, request.DisplayName, StringComparison.OrdinalIgnoreCase)))
                {
                    return CloudServer.Fail(409, $"An application named '{request.DisplayName}' already exists");
                }
                else
                {
                    product = new Product { CustomerId = customer.CustomerId, Dto = new ProductDto { ProductId = request.ProductId, DisplayName = request.DisplayName } };
                    state.Products[request.ProductId] = product;
                }

                product.Dto.UpdateId = request.UpdateId;
                product.Dto.RevisionId = request.RevisionId;
                product.Dto.InstallerType = InstallerTypeOf(primary[0].FileName);
                product.SizeBytes = request.Files.Sum(f => f.FileSize);
                state.Drafts.TryRemove(request.UpdateId, out _);
            }
            return CloudServer.Json(draft.Response);
        }

        private static InstallerType InstallerTypeOf(string fileName)
        {
            return Path.GetExtension(fileName).ToLowerInvariant() switch
            {
                ".msi" => InstallerType.MSI,
                ".msp" => InstallerType.MSP,
                ".pkg" => InstallerType.PKG,
                ".dmg" => InstallerType.DMG,
                ".ps1" => InstallerType.PS1,
                _ => InstallerType.EXE,
            };
        }
    }
}
