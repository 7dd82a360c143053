// Stand-in for the vendor's cloud services (geolocation, users, catalogue, storage upload and
// store): one ASP.NET Core server for loopback that serves the routes the clients call, keeps its
// state in memory and reads regions, customers and limits from a data file.
using System;
using System.IO;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using velveren.appcatbroker.client;

namespace VelverenCloud
{
    public static class CloudServer
    {
        /// <summary>
        /// Builds the server on url (such as http://127.0.0.1:5080) and starts it; it runs until the
        /// returned app is stopped. dataFile defaults to clouddata.json beside this assembly.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string url, string dataFile = null)
        {
            dataFile ??= Path.Combine(AppContext.BaseDirectory, "clouddata.json");
            var state = new CloudState(JsonConvert.DeserializeObject<CloudData>(File.ReadAllText(dataFile)));

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            // A single-file upload may reach 32 MiB, over Kestrel's default request limit.
            builder.WebHost.ConfigureKestrel(options => options.Limits.MaxRequestBodySize = null);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();

            app.Use(async (context, next) =>
            {
                if (string.IsNullOrWhiteSpace(context.Request.Headers["x-vendor-api-key"]))
                {
                    await Fail(403, "The x-vendor-api-key header is required").ExecuteAsync(context);
                    return;
                }
                await next(context);
            });

            var signedIn = app.MapGroup("/").AddEndpointFilter(async (context, next) =>
                SignedInUser(context.HttpContext) == null ? Fail(401, "A signed-in user's bearer token is required") : await next(context));
            AccountEndpoints.Map(signedIn, state);

            var customers = app.MapGroup("/").AddEndpointFilter(async (context, next) =>
            {
                var token = Bearer(context.HttpContext);
                if (token == null || !state.CustomerTokens.TryGetValue(token, out var customer))
                {
                    return Fail(401, "A customer token is required");
                }
                context.HttpContext.Items[nameof(CustomerData)] = customer;
                return await next(context);
            });
            CatalogueEndpoints.Map(customers, state);
            StorageEndpoints.Map(customers, state);

            await app.StartAsync();
            return app;
        }

        /// <summary>
        /// The user named by the Entra ID sign-in stand-in's token "aad:&lt;user name&gt;", else null.
        /// </summary>
        internal static string SignedInUser(HttpContext context)
        {
            var token = Bearer(context);
            return token != null && token.StartsWith("aad:", StringComparison.Ordinal) && token.Length > 4 ? token.Substring(4) : null;
        }

        /// <summary>
        /// The customer whose token the request carries; set by the customer routes' filter.
        /// </summary>
        internal static CustomerData CustomerOf(HttpContext context) => (CustomerData)context.Items[nameof(CustomerData)];

        private static string Bearer(HttpContext context)
        {
            return AuthenticationHeaderValue.TryParse(context.Request.Headers.Authorization, out var header)
                && header.Scheme == "Bearer" && !string.IsNullOrWhiteSpace(header.Parameter) ? header.Parameter : null;
        }

        /// <summary>
        /// An error as the clients read it: the status, and the message as a JSON string body.
        /// </summary>
        internal static IResult Fail(int status, string message)
            => Results.Content(JsonConvert.SerializeObject(message), "application/json", Encoding.UTF8, status);

        internal static IResult Json(object value)
            => Results.Content(JsonConvert.SerializeObject(value, AppCatBrokerApiClient.JsonSettings), "application/json", Encoding.UTF8);

        /// <summary>
        /// The JSON body read as T; null when it is missing or not valid JSON.
        /// </summary>
        internal static async Task<T> ReadAsync<T>(HttpRequest request) where T : class
        {
            using var reader = new StreamReader(request.Body);
            try
            {
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync(), AppCatBrokerApiClient.JsonSettings);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
