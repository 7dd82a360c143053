// Stand-in for the vendor's cloud services: starts the cloud server (CloudServer) on the --urls
// address, http://127.0.0.1:5080 when none is given, and runs it until it is stopped.
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace VelverenCloud
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var urls = new ConfigurationBuilder().AddCommandLine(args).Build()["urls"] ?? "http://127.0.0.1:5080";
            var app = await CloudServer.StartAsync(urls);
            await app.WaitForShutdownAsync();
        }
    }
}
