using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;
using zalvovik.Properties;

namespace zalvovik.Tests
{
    /// <summary>
    /// Starts the central server's stand-in on a free loopback port and points every server
    /// address setting at it.
    /// </summary>
    public abstract class ServerTest : DatabaseTest, IAsyncLifetime
    {
        WebApplication server;

        protected string ServerUrl { get; private set; }

        public async Task InitializeAsync()
        {
            server = HmisServer.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await server.StartAsync();
            ServerUrl = server.Urls.First();
            foreach (var setting in new[] { "ApiBaseUrl", "SyncBaseUrl", "ReportsBaseUrl", "CloseMonthBaseUrl", "RecordsBaseUrl" })
                Settings.Default[setting] = ServerUrl;
        }

        public async Task DisposeAsync()
        {
            await server.StopAsync();
            await server.DisposeAsync();
        }
    }
}
