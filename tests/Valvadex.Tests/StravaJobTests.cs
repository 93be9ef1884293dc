using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Support;
using Prism;
using Prism.Navigation;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using Valvadex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Xunit;
using StartPage = Valvadex.Views.Soul.StartPage;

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
        public async Task ConnectingStoresTheTokensAndASyncedRunGetsItsStravaLink()
        {
            Environment.SetEnvironmentVariable("VALVADEX_STRAVA_HOST", _server.Url);
            try
            {
                using var phone = new Phone(() => PreferencesHelper.RegionInfo = new RegionInfo("SE"));
                Assert.True(phone.RunUntil(() => phone.CurrentPage is StartPage));
                // signed up, as SignUpAccountPage leaves the SDK's configuration
                HttpConfig.DefaultConfig.AuthHost = _server.Url;
                var signedUp = new HttpManager().SignUp(new BeanUserInsert { Id = Guid.NewGuid().ToString("N") + "@mail.example", Password = "secret-1", Type = AuthType.EMAIL });
                Assert.True(phone.RunUntil(() => signedUp.IsCompleted));
                await signedUp;
                var services = Open<ConnectedServicesPageViewModel>(phone, "/RootNavigationPage/RootTabbedPage/ConnectedServicesPage");

                services.StravaCommand.Execute();
                Assert.True(phone.RunUntil(() => Dialogs.Open.Any(d => d.Title == TextResource.Common_DialogConnectStravaTitle)));
                Dialogs.Open.Single(d => d.Title == TextResource.Common_DialogConnectStravaTitle).Answer(TextResource.Common_DialogConnect);
                Assert.True(phone.RunUntil(() => HostRecord.Opened.Any(o => o.StartsWith("browser "))));
                // the athlete approves; Strava redirects the browser back to the app
                var authorize = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }).GetAsync(HostRecord.Opened.Last(o => o.StartsWith("browser ")).Substring(8));
                Assert.True(phone.RunUntil(() => authorize.IsCompleted));
                Assert.True(AndroidHost.OpenUri(typeof(Valvadex.Droid.SplashScreenActivity).Assembly, (await authorize).Headers.Location.ToString()));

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
                var onServer = new HttpManager().GetRunningRecord(uuid.ToString(), default);
                Assert.True(phone.RunUntil(() => onServer.IsCompleted));
                Assert.Equal(Realm.GetInstance().Find<RunningRecord>(1L).LinkedStrava.ActivityId, (await onServer).StravaActivityId);
            }
            finally
            {
                Environment.SetEnvironmentVariable("VALVADEX_STRAVA_HOST", null);
            }
        }

        private static T Open<T>(Phone phone, string path)
        {
            var navigation = (INavigationService)typeof(PrismApplicationBase)
                .GetProperty("NavigationService", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(PrismApplicationBase.Current);
            var navigated = navigation.NavigateAsync(path);
            Assert.True(phone.RunUntil(() => navigated.IsCompleted) && navigated.Result.Success, navigated.IsCompleted ? navigated.Result.Exception?.ToString() : "timed out");
            return Assert.IsType<T>(phone.CurrentPage.BindingContext);
        }
    }
}
