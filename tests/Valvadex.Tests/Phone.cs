using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using NordicDfu.Device;
using Prism;
using Prism.Navigation;
using Realms;
using Rg.Plugins.Popup.Services;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Preferences;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using StartPage = Valvadex.Views.Soul.StartPage;

namespace Valvadex.Tests
{
    // Starts the program as the phone does: the Android head's launcher activity on a fresh data folder.
    public sealed class Phone : IDisposable
    {
        /// <summary>
        /// Each phone has its own data folder, deleted in Dispose.
        /// </summary>
        private readonly string _dataFolder = Directory.CreateTempSubdirectory("valvadex-").FullName;
        private readonly string _sensorFile;

        // A sensor scenario puts the sensor stand-in it describes in range (VALVADEX_SENSOR names its file while the phone starts).
        public Phone(Action beforeStart = null, string sensor = null)
        {
            Environment.SetEnvironmentVariable("VALVADEX_DATA_DIR", _dataFolder);
            // Clearing Current lets the new app instance replace the one from the previous phone.
            Xamarin.Forms.Application.Current = null;
            // Main-thread posts go to MainQueue, which only runs while RunUntil or RunFor pumps
            // it.
            Handler.MainThreadPoster = MainQueue.Post;
            MainQueue.Install();
            NordicDfuDevice.Install();
            if (sensor != null)
            {
                _sensorFile = Path.GetTempFileName();
                File.WriteAllText(_sensorFile, sensor);
            }
            // Set even when null, so a sensor file from an earlier phone is not picked up.
            // FromSetting reads it now, and it is cleared right after.
            Environment.SetEnvironmentVariable("VALVADEX_SENSOR", _sensorFile);
            BiomechEngine.Sensor.FromSetting();
            Environment.SetEnvironmentVariable("VALVADEX_SENSOR", null);
            // This runs after the data folder is set and before the app is created, so preferences
            // written here land in this phone's folder.
            beforeStart?.Invoke();
            var head = typeof(Valvadex.Droid.SplashScreenActivity).Assembly;
            AndroidHost.CreateApplication(head);
            AndroidHost.LaunchMainActivity(head);
        }

        public Page CurrentPage
        {
            get
            {
                // An open popup counts as the shown page, ahead of the main page.
                Page page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Xamarin.Forms.Application.Current?.VisiblePage;
                // Descends through navigation and tabbed pages to the innermost page.
                while (page is NavigationPage || page is MultiPage<Page>)
                {
                    page = page is NavigationPage navigation ? navigation.CurrentPage : ((MultiPage<Page>)page).CurrentPage;
                }
                return page;
            }
        }

        // The program's navigation service, as its view models are given it.
        public INavigationService Navigation
        {
            get
            {
                // NavigationService is a non-public property of PrismApplicationBase, so it is
                // read by reflection.
                return (INavigationService)typeof(PrismApplicationBase)
                    .GetProperty("NavigationService", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(PrismApplicationBase.Current);
            }
        }

        // A fresh install in the region, on StartPage.
        public static Phone OnStartPage(string region, Action beforeStart = null, string sensor = null)
        {
            var phone = new Phone(() => { PreferencesHelper.RegionInfo = new RegionInfo(region); beforeStart?.Invoke(); }, sensor);
            Assert.True(phone.RunUntil(() => phone.CurrentPage is StartPage));
            return phone;
        }

        public static IEnumerable<Element> Descendants(Element element)
        {
            // Depth-first, each child before its own children; the element itself is not included.
            return element.LogicalChildren.SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        public bool RunUntil(Func<bool> condition, double seconds = 10)
        {
            // Returns false on timeout instead of throwing, so callers assert on it.
            return MainQueue.RunUntil(condition, TimeSpan.FromSeconds(seconds));
        }

        // Navigates through the program's navigation service; returns the view model of the page it opened.
        public T Open<T>(string path)
        {
            var navigated = Navigation.NavigateAsync(path);
            // The message gives the navigation's exception, or a timeout.
            Assert.True(RunUntil(() => navigated.IsCompleted) && navigated.Result.Success, navigated.IsCompleted ? navigated.Result.Exception?.ToString() : "timed out");
            return Shown<T>();
        }

        // The view model of the page shown, once it is a T.
        public T Shown<T>()
        {
            Assert.True(RunUntil(() => CurrentPage?.BindingContext is T), typeof(T).Name + " not opened");
            // IsType requires the exact type, while the wait above also accepts derived types.
            return Assert.IsType<T>(CurrentPage.BindingContext);
        }

        // A call made while the phone runs: its answer comes back on the main queue.
        public T Done<T>(Task<T> call)
        {
            Assert.True(RunUntil(() => call.IsCompleted));
            // GetResult rethrows the call's own exception rather than an AggregateException.
            return call.GetAwaiter().GetResult();
        }

        // The sensor in range as the scan registers it (and the calibration, given its offset).
        public void RegisterSensor(char firmware, float? headAngleAdjustment = null)
        {
            using var realm = Realm.GetInstance();
            // The fixed address and model 100 match what the scan stores, as DeviceTests checks.
            // Adding with update replaces an existing row.
            realm.Write(() => realm.Add(new Preference { DeviceGuid = BiomechEngine.Sensor.InRange.DeviceId.ToString(), DeviceName = BiomechEngine.Sensor.InRange.DeviceName,
                DeviceAddress = "C0:FF:EE:00:00:01", ModelNo = 100, FirmwareVersion = firmware, HeadAngleAdjustment = headAngleAdjustment }, true));
        }

        public void Dispose()
        {
            // work the app still has in hand (a throttled reload, for one) ends on this phone, not on the next one
            MainQueue.RunFor(TimeSpan.FromSeconds(1));
            AndroidHost.Reset();
            Directory.Delete(_dataFolder, true);
            if (_sensorFile != null)
            {
                File.Delete(_sensorFile);
                // The companion .state file next to the scenario file is deleted too.
                File.Delete(_sensorFile + ".state");
            }
        }
    }
}
