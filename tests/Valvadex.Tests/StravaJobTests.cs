using System;
using System.Linq;
using System.Net.Http;
using Android.App;
using BranoLia;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Database;
using Valvadex.TextResources;
using Valvadex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Xunit;

namespace Valvadex.Tests
{
    // Issue 14: Strava from Settings → Connected services, against the Strava replacement on the server stand-in.
    public class StravaJobTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public StravaJobTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ConnectingStoresTheTokensAndASyncedRunGetsItsStravaLink()
        {
            Environment.SetEnvironmentVariable("VALVADEX_STRAVA_HOST", _server.Url);
            try
            {
                using var phone = Phone.OnStartPage("SE");
                _server.SignUp(phone);
                var services = phone.Open<ConnectedServicesPageViewModel>("/RootNavigationPage/RootTabbedPage/ConnectedServicesPage");

                services.StravaCommand.Execute();
                Assert.True(phone.RunUntil(() => Dialogs.Open.Any(d => d.Title == TextResource.Common_DialogConnectStravaTitle)));
                Dialogs.Open.Single(d => d.Title == TextResource.Common_DialogConnectStravaTitle).Answer(TextResource.Common_DialogConnect);
                Assert.True(phone.RunUntil(() => HostRecord.Opened.Any(o => o.StartsWith("browser "))));
                // the athlete approves; Strava redirects the browser back to the app
                var authorize = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }).GetAsync(HostRecord.Opened.Last(o => o.StartsWith("browser ")).Substring(8));
                Assert.True(AndroidHost.OpenUri(typeof(Valvadex.Droid.SplashScreenActivity).Assembly, phone.Done(authorize).Headers.Location.ToString()));

                Assert.True(phone.RunUntil(() => services.StravaConnection == TextResource.ConnectedServicesPage_LabelConnected));
                var strava = Realm.GetInstance().GetUserStrava();
                Assert.True(strava.AccessToken != null && strava.RefreshToken != null && strava.ExpiresAt > DateTimeOffset.UtcNow.ToUnixTimeSeconds());

                // a run saved on the phone is uploaded by the sync the tabs start, then to Strava, and linked on the server
                var uuid = Guid.NewGuid();
                using (var realm = Realm.GetInstance())
                {
                    realm.Write(() => realm.Add(new RunningRecord
                    {
                        LocalIndex = 1, Title = "Lunch run", Indoor = 1, RegisteredTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), TotalTime = 1_800_000,
                        RecordingTime = 1_800_000, Distance = 5000, Height = 1.7f, Weight = 65, Finished = true, Uploaded = false, Loaded = true, UuidBytes = uuid.ToByteArray(),
                    }));
                }
                Assert.True(phone.RunUntil(() => Realm.GetInstance().Find<RunningRecord>(1L)?.LinkedStrava != null, 20));
                var onServer = phone.Done(new HttpManager().GetRunningRecord(uuid.ToString(), default));
                Assert.Equal(Realm.GetInstance().Find<RunningRecord>(1L).LinkedStrava.ActivityId, onServer.StravaActivityId);
            }
            finally
            {
                Environment.SetEnvironmentVariable("VALVADEX_STRAVA_HOST", null);
            }
        }
    }
}
