/*
 * Runs each broker job against a server reached over the loopback address. Helpers from
 * SdkTestBase select a customer, build folders of files with given sizes, and create or update
 * applications. Most tests select a customer first, because the jobs fail without one. Upload
 * progress goes into a ConcurrentQueue so the test can poll it while reports are still being
 * added.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Models;
using Xunit;

namespace Backend.Tests.Sdk
{
    /// <summary>
    /// One test per IAppCatBroker job, against the cloud server.
    /// </summary>
    public class SdkJobTests : SdkTestBase
    {
        [Fact]
        public async Task GetAvailableCompaniesAsync_ListsTheUsersCustomersWithTheirRegion()
        {
            var companies = await Broker.GetAvailableCompaniesAsync();

            // The test sorts the three customer names itself; the call does not have to return
            // them in order.
            Assert.Equal(new[] { "Contoso", "Fabrikam", "Northwind" }, companies.Value.Select(c => c.CompanyName).OrderBy(n => n));
            var northwind = companies.Value.Single(c => c.CompanyName == "Northwind");
            Assert.Equal("us", northwind.RegionId);
            // The broker URL is a loopback address with any port.
            Assert.StartsWith("http://127.0.0.1:", northwind.AppCatBrokerUrl);
        }

        [Fact]
        public async Task SetSelectedCompanyAsync_MakesItTheSelectedCompany()
        {
            var company = await SelectAsync("Northwind");

            // Assert.Same requires the exact object that SelectAsync returned, not an equal copy.
            Assert.Same(company, Broker.GetSelectedCompany());
        }

        [Fact]
        public async Task SearchApplicationsAsync_FindsApplicationsByDisplayName()
        {
            await SelectAsync("Contoso");
            await CreateAsync("Search Me", MakeFolder(("setup.exe", 100)), "setup.exe");

            // Lower-case "search" finds "Search Me", so matching ignores case and only needs part
            // of the name.
            var found = await Broker.SearchApplicationsAsync(new ProductFilterRequest { DisplayNameSearchString = "search" });
            var notFound = await Broker.SearchApplicationsAsync(new ProductFilterRequest { DisplayNameSearchString = "other" });

            Assert.Equal("Search Me", Assert.Single(found.Value.Products).DisplayName);
            Assert.Empty(notFound.Value.Products);
        }

        [Fact]
        public async Task CreateApplicationAsync_UploadsTheFolderAndTheIcon_ALargeFileInChunks()
        {
            await SelectAsync("Contoso");
            // 32 MiB plus one byte is 33,554,433 bytes, so the file cannot end on a whole chunk.
            const int largeSize = 32 * 1024 * 1024 + 1;
            var folder = MakeFolder(("setup.msi", 1000), ("data/large.cab", largeSize));
            var icon = Path.Combine(MakeFolder(("icon.png", 100)), "icon.png");
            var progress = new ProgressLog();

            var created = await CreateAsync("Large App", folder, "setup.msi", icon, progress);

            Assert.True(created.IsSuccess, created.Error?.Message);
            Assert.Equal(2, created.Value.FilesUploaded);
            // 1000 + 33,554,433 = 33,555,433 bytes across the two files.
            Assert.Equal(1000 + largeSize, created.Value.TotalBytesUploaded);
            Assert.Empty(LoggedProblems);
            // Progress arrives through IProgress, so the test polls for up to five seconds until a
            // report for large.cab shows four chunks. The file name is reported without its data/
            // folder.
            Assert.True(SpinWait.SpinUntil(() => progress.Reports.Any(r => r.FileName == "large.cab" && r.TotalChunks == 4), 5000));
            // The .msi main file gives the MSI installer type.
            Assert.Equal(InstallerType.MSI, (await Broker.GetApplicationDetailsAsync(created.Value.ProductId)).Value.InstallerType);
        }

        [Fact]
        public async Task UpdateApplicationAsync_UploadsANewRevisionOfTheProduct()
        {
            await SelectAsync("Contoso");
            var folder = MakeFolder(("setup.exe", 100));
            var created = await CreateAsync("Updated App", folder, "setup.exe");
            // This file is added after the create, so the update uploads two files.
            File.WriteAllBytes(Path.Combine(folder, "readme.txt"), new byte[50]);

            var updated = await UpdateAsync(created.Value.ProductId, folder, "setup.exe");

            Assert.True(updated.IsSuccess, updated.Error?.Message);
            Assert.Equal(2, updated.Value.FilesUploaded);
            var details = (await Broker.GetApplicationDetailsAsync(created.Value.ProductId)).Value;
            Assert.Equal(updated.Value.UpdateId, details.UpdateId);
            // One create followed by one update gives revision 2, and the details carry the
            // update's id.
            Assert.Equal(2, details.RevisionId);
        }

        [Fact]
        public async Task IsServiceHealthyAsync_IsTrueForTheSelectedCompany()
        {
            await SelectAsync("Contoso");

            Assert.True((await Broker.IsServiceHealthyAsync()).Value);
        }

        [Fact]
        public async Task ClearAuthenticationAsync_DropsTheCompany_UntilOneIsSelectedAgain()
        {
            await SelectAsync("Contoso");

            Assert.True((await Broker.ClearAuthenticationAsync()).IsSuccess);

            Assert.Null(Broker.GetSelectedCompany());
            // With no customer selected, the health check returns false rather than failing.
            Assert.False((await Broker.IsServiceHealthyAsync()).Value);
            await SelectAsync("Contoso");
            Assert.True((await Broker.IsServiceHealthyAsync()).Value);
        }

        [Fact]
        public async Task GetApplicationDetailsAsync_ReadsTheProduct()
        {
            await SelectAsync("Contoso");
            var created = await CreateAsync("Detailed App", MakeFolder(("bin/tool.ps1", 10)), "bin/tool.ps1");

            var details = await Broker.GetApplicationDetailsAsync(created.Value.ProductId);

            Assert.Equal("Detailed App", details.Value.DisplayName);
            // A .ps1 main file inside a subfolder gives the PS1 installer type.
            Assert.Equal(InstallerType.PS1, details.Value.InstallerType);
            Assert.Equal(created.Value.UpdateId, details.Value.UpdateId);
        }

        private sealed class ProgressLog : IProgress<UploadProgress>
        {
            public ConcurrentQueue<UploadProgress> Reports { get; } = new ConcurrentQueue<UploadProgress>();

            /// <summary>
            /// Report only adds to the queue; nothing else happens here.
            /// </summary>
            public void Report(UploadProgress value) => Reports.Enqueue(value);
        }
    }
}
