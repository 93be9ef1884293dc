using System;
using System.Globalization;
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
    // Strava from Settings → Connected services, against the Strava replacement on the server stand-in.
    public class StravaJobTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// IClassFixture gives every test in this class the same running server.
        /// </summary>
        private readonly ServerFixture _server;

        public StravaJobTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ConnectingStoresTheTokensAndASyncedRunGetsItsStravaLink()
        {
            // The Strava host is set before the phone is built, so the app's Strava calls go to
            // the fixture's server.
            Environment.SetEnvironmentVariable("VALVADEX_STRAVA_HOST", _server.Url);
            var (culture, threadCulture) = (CultureInfo.CurrentCulture, CultureInfo.DefaultThreadCurrentCulture);
            // Setting DefaultThreadCurrentCulture as well means threads started later also use
            // sv-SE.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("sv-SE"); // a phone that writes decimals with a comma
            try
            {
                using var phone = Phone.OnStartPage("SE");
                // Signing up also points the SDK's default configuration at the fixture, which the
                // later new HttpManager() relies on.
                _server.SignUp(phone);
                var services = phone.Open<ConnectedServicesPageViewModel>("/RootNavigationPage/RootTabbedPage/ConnectedServicesPage");

                services.StravaCommand.Execute();
                Assert.True(phone.RunUntil(() => Dialogs.Open.Any(d => d.Title == TextResource.Common_DialogConnectStravaTitle)));
                // The dialog is answered with the label of its Connect button.
                Dialogs.Open.Single(d => d.Title == TextResource.Common_DialogConnectStravaTitle).Answer(TextResource.Common_DialogConnect);
                // Entries in HostRecord.Opened carry a "browser " prefix; Substring(8) below
                // strips those 8 characters to leave the URL.
                Assert.True(phone.RunUntil(() => HostRecord.Opened.Any(o => o.StartsWith("browser "))));
                // the athlete approves; Strava redirects the browser back to the app
                var authorize = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }).GetAsync(HostRecord.Opened.Last(o => o.StartsWith("browser ")).Substring(8));
                // The redirect's Location header is the URI sent back to the app; OpenUri must
                // report it handled.
                Assert.True(AndroidHost.OpenUri(typeof(Valvadex.Droid.SplashScreenActivity).Assembly, phone.Done(authorize).Headers.Location.ToString()));

                Assert.True(phone.RunUntil(() => services.StravaConnection == TextResource.ConnectedServicesPage_LabelConnected));
                var strava = Realm.GetInstance().GetUserStrava();
                // ExpiresAt is in Unix seconds, so it is compared with the current time in
                // seconds.
                Assert.True(strava.AccessToken != null && strava.RefreshToken != null && strava.ExpiresAt > DateTimeOffset.UtcNow.ToUnixTimeSeconds());

                // runs saved on the phone are uploaded by the sync the tabs start, then to Strava (an outdoor one as its GPS track), and linked on the server
                var uuid = Guid.NewGuid();
                // RegisteredTime values are Unix milliseconds; the outdoor run is one millisecond
                // later.
                var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                using (var realm = Realm.GetInstance())
                {
                    realm.Write(() =>
                    {
                        realm.Add(new RunningRecord
                        {
                            LocalIndex = 1, Title = "Lunch run", Indoor = 1, RegisteredTime = now, TotalTime = 1_800_000,
                            RecordingTime = 1_800_000, Distance = 5000, Height = 1.7f, Weight = 65, Finished = true, Uploaded = false, Loaded = true, UuidBytes = uuid.ToByteArray(),
                        });
                        var outdoor = realm.Add(new RunningRecord
                        {
                            LocalIndex = 2, Title = "Evening run", Indoor = 2, RegisteredTime = now + 1, TotalTime = 60_000,
                            RecordingTime = 60_000, Distance = 57.5f, Height = 1.7f, Weight = 65, Finished = true, Uploaded = false, Loaded = true, UuidBytes = Guid.NewGuid().ToByteArray(),
                        });
                        // The two points are 0.001° of longitude apart at 59.33° north, about 57 m
                        // (0.001 × 111,320 m × cos 59.33°), close to the run's 57.5 m.
                        realm.Add(new RunningLocation { Index = 1, RunningRecord = outdoor, RegisteredTime = now + 1, Latitude = 59.3293, Longitude = 18.0686 });
                        realm.Add(new RunningLocation { Index = 2, RunningRecord = outdoor, RegisteredTime = now + 60_001, Latitude = 59.3293, Longitude = 18.0696 });
                    });
                }
                // Upload to the server and then to Strava can take longer, so this wait allows 20
                // seconds instead of 10.
                Assert.True(phone.RunUntil(() => new[] { 1L, 2L }.All(i => Realm.GetInstance().Find<RunningRecord>(i)?.LinkedStrava != null), 20));
                // default passes no cancellation token; the lookup uses the indoor run's UUID.
                var onServer = phone.Done(new HttpManager().GetRunningRecord(uuid.ToString(), default));
                Assert.Equal(Realm.GetInstance().Find<RunningRecord>(1L).LinkedStrava.ActivityId, onServer.StravaActivityId);
            }
            finally
            {
                (CultureInfo.CurrentCulture, CultureInfo.DefaultThreadCurrentCulture) = (culture, threadCulture);
                Environment.SetEnvironmentVariable("VALVADEX_STRAVA_HOST", null);
            }
        }
    }
}
