// Stand-in for the vendor's geolocation and users services: the regions with their service
// addresses (all pointing back at this server), the customers a signed-in user reaches per region,
// and a customer token for a signed-in user.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using velveren.cloud.geolocation.api;
using velveren.cloud.users.api;

namespace VelverenCloud
{
    internal static class AccountEndpoints
    {
        /// <summary>
        /// The region address names (the SDK's GeoApiServiceUrl) of the services this server serves.
        /// </summary>
        private static readonly string[] ServiceUrlNames =
            { "usersBaseUrl", "customersBaseUrl", "appCatBrokerBaseUrl", "storageUploadBaseUrl", "storageStoreBaseUrl" };

        public static void Map(RouteGroupBuilder signedIn, CloudState state)
        {
            signedIn.MapGet(GeolocationRoutes.Regions, (HttpContext http) =>
            {
                var root = http.Request.Scheme + "://" + http.Request.Host;
                return CloudServer.Json(state.Data.Regions.Select(region => new Region
                {
                    Id = region.Id,
                    Name = region.Name,
                    Urls = ServiceUrlNames.ToDictionary(name => name, name => root),
                }));
            });

            signedIn.MapGet(GeolocationRoutes.UserWithAccessPerRegion, (HttpContext http) =>
            {
                var user = CloudServer.SignedInUser(http);
                return CloudServer.Json(state.Data.Customers.Where(c => c.IsReachedBy(user)).GroupBy(c => c.RegionId)
                    .Select(region => new UserWithAccessPerRegionModel
                    {
                        RegionId = region.Key,
                        Customers = region.Select(c => new CustomerModel { CustomerId = c.CustomerId, Name = c.Name }).ToList(),
                    }));
            });

            signedIn.MapGet(UsersRoutes.InternalToken, (Guid customerId, HttpContext http) =>
            {
                var customer = state.Data.Customers.FirstOrDefault(c => c.CustomerId == customerId);
                if (customer == null)
                {
                    return CloudServer.Fail(404, $"Customer {customerId} not found");
                }
                if (!customer.IsReachedBy(CloudServer.SignedInUser(http)))
                {
                    return CloudServer.Fail(403, $"The signed-in user has no access to customer {customerId}");
                }

                var token = "customer:" + Guid.NewGuid().ToString("N");
                state.CustomerTokens[token] = customer;
                return CloudServer.Json(token);
            });
        }
    }
}
