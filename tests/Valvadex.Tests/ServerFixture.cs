using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Bean.Response;
using BranoLia.Support;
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
            // Port 0 lets the OS pick a free port. The bound address is read from Urls after
            // StartAsync.
            _server = ValvadexServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await _server.StartAsync();
            Url = _server.Urls.First();
        }

        public HttpConfig NewConfig()
        {
            return new HttpConfig { AuthHost = Url, Language = new CultureInfo("en-US") };
        }

        public HttpManager NewHttpManager()
        {
            return new HttpManager(NewConfig());
        }

        // A new e-mail account (password secret-1) signed up through the SDK, on a new manager unless one is given.
        public async Task<(BeanAccessInfo Access, HttpManager Http, string Email)> SignUp(HttpManager http = null)
        {
            http ??= NewHttpManager();
            // A new GUID for each call keeps accounts from colliding between tests that share the
            // server.
            var email = Guid.NewGuid().ToString("N") + "@mail.example";
            var access = await http.SignUp(new BeanUserInsert { Id = email, Password = "secret-1", FirstName = "Ada", LastName = "Runner", Type = AuthType.EMAIL, Country = "KR" });
            return (access, http, email);
        }

        // A new account signed up on the phone, as SignUpAccountPage leaves the SDK's configuration.
        public void SignUp(Phone phone)
        {
            // The phone's own SDK calls use the default config, so pointing it here sends them to
            // this server.
            HttpConfig.DefaultConfig.AuthHost = Url;
            phone.Done(SignUp(new HttpManager()));
        }

        public async Task DisposeAsync()
        {
            await _server.DisposeAsync();
        }
    }
}
