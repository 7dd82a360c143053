/*
 * Starts the cloud server on loopback and builds a dependency-injection container with the SDK
 * added against it. In-memory settings point every SDK client section at that one server URL.
 * Derived test classes call the helpers only after InitializeAsync has set Broker: SelectAsync
 * picks a company, MakeFolder writes files to upload, and CreateAsync and UpdateAsync send them.
 * ProblemRecorder serves as both the logger provider and the logger, and writes each warning or
 * worse into the shared LoggedProblems list. DisposeAsync releases the container, then the server,
 * then every folder that MakeFolder made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using velveren.appcatbroker.sdk;
using velveren.appcatbroker.sdk.Models;
using velveren.appcatbroker.sdk.Services;
using VelverenCloud;
using Xunit;

namespace Backend.Tests.Sdk
{
    /// <summary>
    /// Each test gets the cloud server on a free loopback port, with the data file beside it, and the
    /// SDK started against it as the example starts it; folders it makes are deleted afterwards.
    /// </summary>
    public abstract class SdkTestBase : IAsyncLifetime
    {
        /// <summary>
        /// Each name becomes a "&lt;section&gt;:baseUrl" key, so every SDK client talks to the same
        /// local server.
        /// </summary>
        private static readonly string[] ClientSections =
            { "GeolocationApiClientConfig", "UsersApiClientConfig", "AppCatBrokerApiClientConfig", "StorageUploadApiClientConfig", "StorageStoreApiClientConfig" };

        /// <summary>
        /// Filled by MakeFolder and emptied only on disk: DisposeAsync deletes each folder
        /// recursively.
        /// </summary>
        private readonly List<string> _folders = new List<string>();
        private WebApplication _server;
        private ServiceProvider _provider;

        /// <summary>
        /// Set once in InitializeAsync; it is null before that, so helpers must not run earlier.
        /// </summary>
        protected IAppCatBroker Broker { get; private set; }

        /// <summary>
        /// The warnings and errors that the SDK logged.
        /// </summary>
        protected List<string> LoggedProblems { get; } = new List<string>();

        public async Task InitializeAsync()
        {
            // Port 0 lets the operating system pick a free port; the address actually bound is
            // read back from _server.Urls on the next line.
            _server = await CloudServer.StartAsync("http://127.0.0.1:0");
            var settings = ClientSections.ToDictionary(section => section + ":baseUrl", _ => _server.Urls.First());
            settings["AppCatBrokerSdkConfig:VendorApiKey"] = "test-vendor-key";
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
            // The recorder is registered as a provider, so every logger the container creates,
            // including the SDK's, reports through it.
            _provider = new ServiceCollection()
                .AddLogging(logging => logging.AddProvider(new ProblemRecorder(LoggedProblems)))
                .AddAppCatBrokerSdk(configuration)
                .BuildServiceProvider();
            // GetRequiredService throws if the SDK registration provides no IAppCatBroker, which
            // fails setup instead of leaving Broker null.
            Broker = _provider.GetRequiredService<IAppCatBroker>();
        }

        public async Task DisposeAsync()
        {
            // The container goes first, so SDK services are released while the server is still
            // running.
            await _provider.DisposeAsync();
            await _server.StopAsync();
            await _server.DisposeAsync();
            // Recursive delete; it throws if a folder is missing or a file in it is still open,
            // and that fails the teardown.
            _folders.ForEach(folder => Directory.Delete(folder, true));
        }

        /// <summary>
        /// Single throws unless exactly one offered company has this name, and reading .Value
        /// assumes the company list call succeeded.
        /// </summary>
        protected async Task<CompanyInfo> SelectAsync(string companyName)
        {
            var company = (await Broker.GetAvailableCompaniesAsync()).Value.Single(c => c.CompanyName == companyName);
            Assert.True((await Broker.SetSelectedCompanyAsync(company)).IsSuccess);
            return company;
        }

        /// <summary>
        /// A new folder holding the named files, each of the given size in bytes.
        /// </summary>
        protected string MakeFolder(params (string Name, int Size)[] files)
        {
            // The "N" format gives 32 hex digits without hyphens, so each call gets its own folder
            // name.
            var folder = Path.Combine(Path.GetTempPath(), "sdk-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            _folders.Add(folder);
            // Seeding with the file count makes the contents repeatable: two calls with the same
            // number of files write the same byte sequence, in order.
            var random = new Random(files.Length);
            foreach (var (name, size) in files)
            {
                var bytes = new byte[size];
                random.NextBytes(bytes);
                // Names may include subfolders; for "bin/app.exe", "bin" is created before the
                // file is written.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, name)));
                File.WriteAllBytes(Path.Combine(folder, name), bytes);
            }
            return folder;
        }

        /// <summary>
        /// Optional arguments are passed through as null, so a test can leave out the icon and the
        /// progress reporter.
        /// </summary>
        protected Task<Result<ApplicationData>> CreateAsync(string displayName, string folder, string primaryInstallerFile, string iconPath = null, IProgress<UploadProgress> progress = null)
        {
            return Broker.CreateApplicationAsync(new ApplicationMetadata
            {
                DisplayName = displayName,
                FolderPath = folder,
                PrimaryInstallerFile = primaryInstallerFile,
                IconPath = iconPath
            }, progress: progress);
        }

        protected Task<Result<ApplicationData>> UpdateAsync(Guid productId, string folder, string primaryInstallerFile)
        {
            return Broker.UpdateApplicationAsync(new ApplicationUpdateMetadata
            {
                ProductId = productId,
                FolderPath = folder,
                PrimaryInstallerFile = primaryInstallerFile
            });
        }

        /// <summary>
        /// The message is checked only for containing messagePart, not for an exact match.
        /// </summary>
        protected static void AssertValidation(Result result, string messagePart)
        {
            Assert.True(result.IsFailure);
            Assert.Equal(ErrorType.Validation, result.Error.ErrorType);
            Assert.Contains(messagePart, result.Error.Message);
        }

        /// <summary>
        /// One instance acts as both provider and logger, so every category writes into the same
        /// list.
        /// </summary>
        private sealed class ProblemRecorder : ILoggerProvider, ILogger
        {
            private readonly List<string> _problems;

            public ProblemRecorder(List<string> problems) => _problems = problems;

            public ILogger CreateLogger(string categoryName) => this;

            /// <summary>
            /// Scopes are not tracked; returning null makes a using block over BeginScope a no-op.
            /// </summary>
            public IDisposable BeginScope<TState>(TState state) => null;

            /// <summary>
            /// Only Warning and higher levels are recorded; Information, Debug and Trace are
            /// dropped.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Warning;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                if (IsEnabled(logLevel))
                {
                    // Log may be called from several threads at once and List<T> is not
                    // thread-safe, so adds lock on the list itself.
                    lock (_problems)
                    {
                        // Only the rendered message is kept; the level, category and event id are
                        // lost.
                        _problems.Add(formatter(state, exception));
                    }
                }
            }

            /// <summary>
            /// Holds no resources, so disposing does nothing.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }
}
