/*
 * Sets up the Prism application. At initialization it installs an encrypted Realm configuration as
 * the default, starts synchronization on the main thread when a connection exists, picks the map
 * provider from the device region, and loads XAML resources. At start it navigates through the
 * root page to the chosen start page, passing any deep-link parameters.
 */
using System;
using System.Globalization;
using Valvadex.Core.Database;
using Valvadex.Services.Database;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Support;
using Xamarin.Forms;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Valvadex.Core.Services;
using Valvadex.Core.ViewModels;
using Valvadex.Core.Views;
using Valvadex.Core.Services.Map;
using Plugin.Connectivity;
using nexus.core;

namespace Valvadex.Core
{
    public partial class App : PrismApplication
    {
        private string _startPageName;
        private BaseNavigationParam _deepLinkParams;
        /// <summary>
        /// Chains with a null initializer and leaves the start page and deep-link parameters null,
        /// so OnStart falls back to LoadingPage.
        /// </summary>
        public App(): this(null) { }

        public App(IPlatformInitializer initializer) : base(initializer) { }

        public App(IPlatformInitializer initializer, string startPageName, BaseNavigationParam deepLinkParams) : base(initializer)
        {
            _startPageName = startPageName;
            _deepLinkParams = deepLinkParams;
        }

        protected override void OnInitialized()
        {
            var currentRealmConfiguration = new Realms.RealmConfiguration()
            {
                SchemaVersion = 1,
                EncryptionKey = RealmConfig.GetKey(),
                MigrationCallback = RealmConfig.MigrationCallback
            };

            RealmConfig.Config = currentRealmConfiguration;
            // Setting both keeps Realm instances opened without an explicit configuration on
            // schema version 1 with the same key and migration callback.
            Realms.RealmConfiguration.DefaultConfiguration = currentRealmConfiguration;
            
            Device.BeginInvokeOnMainThread(() =>
            {
                if (CrossConnectivity.Current.IsConnected)
                    RealmSynchronizeSerivce.GetInstance().Start();
            });
            // Region "CN" selects Baidu; any other region, such as "US", selects Google.
            MapExtension.MapType = RegionInfo.CurrentRegion.TwoLetterISORegionName == "CN" ? SupportedMapType.Baidu : SupportedMapType.Google;

            InitializeComponent();
        }

        public void SetTheme(ResourceDictionary theme)
        {
            foreach (var kvp in theme)
                Current.Resources.Set(kvp);
        }

        protected override async void OnStart()
        {
            base.OnStart();

            if(_startPageName == null)
            {
                _startPageName = nameof(LoadingPage);
            }

            // With no start page given, the path built is "root" then "LoadingPage".
            await NavigationService.NavigateAsync(NavigationServiceExtension.MakeAbsoluteUri(new[] { "root", _startPageName }), _deepLinkParams);
        }
    }
}
