/*
 * Sets up and runs the Prism app: on startup it loads theme resources, opens the encrypted Realm
 * database, configures the shared HTTP settings from saved preferences, and then navigates to
 * InitializingPage. App links whose path names an OAuth provider go to that provider's client; any
 * other link is saved in preferences and sends navigation back to InitializingPage. Resume events
 * are broadcast through MessagingCenter.
 */
using System;
using System.Text;
using Valvadex.Services.OAuth.Client;
using BranoLia;
using BranoLia.Bean;
using BranoLia.Support;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Plugin.Multilingual;
using Prism;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;
using Application = Prism.DryIoc.PrismApplication;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Valvadex.Theme;
using Valvadex.TextResources;
using Valvadex.Views;
using Prism.Navigation;
using Realms;

namespace Valvadex
{
    public partial class App : Application
    {
        /// <summary>
        /// Chains to the other constructor with a null initializer.
        /// </summary>
        public App() : this(null)
        {
        }

        public App(IPlatformInitializer initializer) : base(initializer)
        {
        }

        protected override async void OnInitialized()
        {
            InitializeComponent();

            InitializeUiResource();

            // The database and HTTP settings are prepared before any page exists, so pages reached
            // by the navigation below can rely on them.
            InitializeDatabase();

            InitializeValvadexApi();

            TextResource.Culture = CrossMultilingual.Current.DeviceCultureInfo;
            ExperimentalFeatures.Enable("ShareFileRequest_Experimental");
            MainPage = new InitializingPage();

            await NavigationService.NavigateAsync(
                new Uri("/RootNavigationPage/InitializingPage", UriKind.Absolute));
        }

        protected override void OnStart()
        {
            base.OnStart();
            AppCenter.Start("ios=APP_CENTER_IOS_SECRET;android=APP_CENTER_ANDROID_SECRET;",
                typeof(Analytics), typeof(Crashes));
        }

        /// <summary>
        /// The path checks run in order and the first match wins, so a path containing both
        /// "oauth2/google" and "oauth2/apple" goes only to the Google client.
        /// </summary>
        public async void OnAppLinkRequestReceived(Uri uri)
        {
            base.OnAppLinkRequestReceived(uri);
            var uriString = uri.AbsolutePath;
            if (uriString.Contains("oauth2/strava"))
            {
                StravaOAuthClient.GetInstance().OnOpenedDeepLink(uri);
                return;
            }

            if (uriString.Contains("oauth2/google"))
            {
                GoogleOAuthClient.GetInstance().OnOpenedDeepLink(uri);
                return;
            }
 
            if (uriString.Contains("oauth2/facebook"))
            {
                FacebookOAuthClient.GetInstance().OnOpenedDeepLink(uri);
                return;
            }

            if (uriString.Contains("oauth2/apple"))
            {
                AppleOAuthClient.GetInstance().OnOpenedDeepLink(uri);
                return;
            }

            // The URI is stored before navigating.
            PreferencesHelper.DeepLink = uri;
            await NavigationService.NavigateAsync("/RootNavigationPage/InitializingPage");
        }


        private void InitializeUiResource()
        {
            Resources = new SoulTheme();
        }

        private void InitializeValvadexApi()
        {
            HttpConfig.DefaultConfig.AuthHost = HttpConfig.ProductAuthHost;

            // A saved "dev" region clears the host, region, temp-signed flag and token, so the
            // lines below copy nulls into the HTTP config.
            if (PreferencesHelper.HostingRegion == "dev")
            {
                PreferencesHelper.Host = null;
                PreferencesHelper.HostingRegion = null;
                PreferencesHelper.IsTempSigned = false;
                PreferencesHelper.Token = null;
            }

            HttpConfig.DefaultConfig.ServiceHost = PreferencesHelper.Host;
            HttpConfig.DefaultConfig.Token = PreferencesHelper.Token;

            if (PreferencesHelper.Token != null)
            {
                // Takes the token's second dot-separated segment, base64url-decodes it, reads it
                // as UTF-8 JSON and keeps its UUID. The token must therefore have at least two
                // segments.
                HttpConfig.DefaultConfig.UserUuid = JsonConvert
                    .DeserializeObject<JwtPayload>(
                        Encoding.UTF8.GetString(PreferencesHelper.Token.Split('.')[1].FromBase64Url()))
                    .UUID;
            }

            HttpConfig.DefaultConfig.AppCode = AppCode.Vgd;
            HttpConfig.DefaultConfig.AppVersion = AppInfo.VersionString;
        }

        private void InitializeDatabase()
        {
            RealmConfiguration.DefaultConfiguration = new RealmConfiguration
            {
                SchemaVersion = 16,
                EncryptionKey = Services.Database.RealmConfig.GetKey(),
                MigrationCallback = Services.Database.RealmConfig.MigrationCallback
            };

            // Opening and disposing an instance right away applies the schema version, key and
            // migration callback at startup.
            using (var realm = Realm.GetInstance(RealmConfiguration.DefaultConfiguration))
            {
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The app itself is the sender, so subscribers must register for "OnResume" with a
            // matching sender type.
            MessagingCenter.Send(this as object, "OnResume");
        }
    }
}
