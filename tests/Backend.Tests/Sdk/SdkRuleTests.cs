/*
 * Checks the conditions the broker jobs enforce before uploading: a selected customer, unique
 * display names, an unchanged installer type, per-customer limits, a usable folder and a valid
 * product id. Violations come back as validation errors checked by AssertValidation. The exception
 * is an unknown product id, which returns the error code NOT_FOUND. The last test drives
 * StorageUploadClient through CountingHandler, which answers in memory, to check that every
 * response of a chunked upload is disposed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging.Abstractions;
using velveren.appcatbroker.client;
using velveren.appcatbroker.sdk.Clients;
using velveren.appcatbroker.sdk.Models;
using Xunit;

namespace Backend.Tests.Sdk
{
    /// <summary>
    /// The rules that the jobs rest on. Fabrikam's limits in the server's data file are 1 MB an
    /// application, 2 MB in all and 2 applications.
    /// </summary>
    public class SdkRuleTests : SdkTestBase
    {
        [Fact]
        public async Task WithoutASelectedCompany_TheJobsFail_AndTheServiceIsNotHealthy()
        {
            var folder = MakeFolder(("setup.exe", 10));

            // Every job is refused with the same message, and the health check returns false
            // rather than an error.
            AssertValidation(await CreateAsync("App", folder, "setup.exe"), "No company selected");
            AssertValidation(await UpdateAsync(Guid.NewGuid(), folder, "setup.exe"), "No company selected");
            AssertValidation(await Broker.SearchApplicationsAsync(new ProductFilterRequest()), "No company selected");
            AssertValidation(await Broker.GetApplicationDetailsAsync(Guid.NewGuid()), "No company selected");
            Assert.False((await Broker.IsServiceHealthyAsync()).Value);
        }

        [Fact]
        public async Task CreateApplicationAsync_RefusesADuplicateDisplayName()
        {
            await SelectAsync("Contoso");
            await CreateAsync("Twin", MakeFolder(("a.exe", 10)), "a.exe");

            // "twin" clashes with "Twin", so display names are compared ignoring case.
            AssertValidation(await CreateAsync("twin", MakeFolder(("b.exe", 10)), "b.exe"), "already exists");
        }

        [Fact]
        public async Task UpdateApplicationAsync_RefusesToChangeTheInstallerType()
        {
            await SelectAsync("Contoso");
            var created = await CreateAsync("Msi App", MakeFolder(("setup.msi", 10)), "setup.msi");

            // Changing an application from MSI to EXE is refused.
            AssertValidation(await UpdateAsync(created.Value.ProductId, MakeFolder(("setup.exe", 10)), "setup.exe"), "installer type");
        }

        [Fact]
        public async Task CreateApplicationAsync_KeepsToEachCustomerLimit()
        {
            await SelectAsync("Fabrikam");
            // 900 KB is under the 1 MB per-application limit, and two of them (1800 KB) fit within
            // the 2 MB (2048 KB) total.
            const int nearlyOneMb = 900 * 1024;

            // 1536 KB is 1.5 MB, which is over the per-application limit.
            AssertValidation(await CreateAsync("Too Large", MakeFolder(("a.exe", 1536 * 1024)), "a.exe"), "maximum allowed size");
            Assert.True((await CreateAsync("First", MakeFolder(("a.exe", nearlyOneMb)), "a.exe")).IsSuccess);
            Assert.True((await CreateAsync("Second", MakeFolder(("a.exe", nearlyOneMb)), "a.exe")).IsSuccess);
            // A third 900 KB application would bring the total to 2700 KB, over 2048 KB. The limit
            // of 2 applications is also reached, yet the storage message is what comes back, so
            // the size check runs before the count check.
            AssertValidation(await CreateAsync("Over Total", MakeFolder(("a.exe", nearlyOneMb)), "a.exe"), "total storage limit");
            // 10 bytes fits every size limit, so only the limit of 2 applications applies.
            AssertValidation(await CreateAsync("Over Count", MakeFolder(("a.exe", 10)), "a.exe"), "maximum number of custom applications");
        }

        [Fact]
        public async Task CreateApplicationAsync_RefusesAMissingOrEmptyFolder_OrAPrimaryFileNotInIt()
        {
            await SelectAsync("Contoso");

            // This folder path is never created.
            AssertValidation(await CreateAsync("Missing", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), "setup.exe"), "folder not found");
            AssertValidation(await CreateAsync("Empty", MakeFolder(), "setup.exe"), "No files found");
            AssertValidation(await CreateAsync("Elsewhere", MakeFolder(("readme.txt", 10)), "setup.exe"), "Main file specified does not exist");
            // After the three refusals, a search with an empty string finds no products.
            Assert.Empty((await Broker.SearchApplicationsAsync(new ProductFilterRequest { DisplayNameSearchString = "" })).Value.Products);
        }

        [Fact]
        public async Task GetApplicationDetailsAsync_RefusesAnEmptyProductId_AndReportsAnUnknownOne()
        {
            await SelectAsync("Contoso");

            // Guid.Empty is rejected as a validation error.
            AssertValidation(await Broker.GetApplicationDetailsAsync(Guid.Empty), "cannot be empty");
            // A random id is not a validation error; it returns an error with the code NOT_FOUND.
            Assert.Equal("NOT_FOUND", (await Broker.GetApplicationDetailsAsync(Guid.NewGuid())).Error.Code);
            // Updating an unknown product fails because its current details cannot be read.
            AssertValidation(await UpdateAsync(Guid.NewGuid(), MakeFolder(("setup.exe", 10)), "setup.exe"), "current application details");
        }

        [Fact]
        public async Task StorageUploadClient_DisposesEveryResponseOfAChunkedUpload()
        {
            // With 16 MiB chunks, 33,554,433 / 16,777,216 is 2 with one byte left over, so the
            // upload needs 3 chunks.
            var path = Path.Combine(MakeFolder(("large.cab", 32 * 1024 * 1024 + 1)), "large.cab");
            var handler = new CountingHandler();
            // The handler answers every call itself, so nothing is sent to the loopback base URL.
            var client = new StorageUploadClient(new HttpClient(handler), "http://127.0.0.1/", NullLogger<StorageUploadClient>.Instance);

            var result = await client.UploadFileAsync(Guid.NewGuid().ToString(), "chunk", "complete", 1, UpdateFileType.Extra,
                FileHashes.Create(path, "large.cab", new FileInfo(path).Length, "00", "00"), new ChunkUploadOptions { ChunkSize = 16 * 1024 * 1024 });

            Assert.Equal(3, result.TotalChunks);
            // Three chunk requests plus one further request make 4.
            Assert.Equal(4, handler.Sent);
            // Every response the handler created must have been disposed.
            Assert.Equal(handler.Sent, handler.Disposed);
        }

        /// <summary>
        /// Answers every request with 200 and a body, and counts the responses disposed.
        /// </summary>
        private sealed class CountingHandler : HttpMessageHandler
        {
            /// <summary>
            /// These are public fields rather than properties so Interlocked can take them by ref.
            /// Interlocked keeps the counts correct if requests run concurrently.
            /// </summary>
            public int Sent;

            public int Disposed;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Interlocked.Increment(ref Sent);
                // Each response is a CountedResponse with "{}" as its body.
                return Task.FromResult<HttpResponseMessage>(new CountedResponse(this) { Content = new StringContent("{}") });
            }

            private sealed class CountedResponse : HttpResponseMessage
            {
                private readonly CountingHandler _handler;

                public CountedResponse(CountingHandler handler) : base(HttpStatusCode.OK) => _handler = handler;

                /// <summary>
                /// Counts each Dispose(bool) call before the base class releases the response.
                /// </summary>
                protected override void Dispose(bool disposing)
                {
                    Interlocked.Increment(ref _handler.Disposed);
                    base.Dispose(disposing);
                }
            }
        }
    }
}
