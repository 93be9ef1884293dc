using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BranoLia;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Valvadex.Tests
{
    // Starts the replacement server (stubs/ValvadexServer) on a free loopback port for the tests that need it.
    public class ServerFixture : IAsyncLifetime
    {
        private WebApplication _server;

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            _server = ValvadexServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await _server.StartAsync();
            Url = _server.Urls.First();
        }

        public HttpManager NewHttpManager()
        {
            return new HttpManager(new HttpConfig { AuthHost = Url, Language = new CultureInfo("en-US") });
        }

        public async Task DisposeAsync()
        {
            await _server.DisposeAsync();
        }
    }
}
