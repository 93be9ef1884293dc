using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using NordicDfu.Device;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Valvadex.Tests
{
    // Starts the program as the phone does: the Android head's launcher activity on a fresh data folder.
    public sealed class Phone : IDisposable
    {
        private readonly string _dataFolder = Directory.CreateTempSubdirectory("valvadex-").FullName;

        public Phone(Action beforeStart = null)
        {
            Environment.SetEnvironmentVariable("VALVADEX_DATA_DIR", _dataFolder);
            Xamarin.Forms.Application.Current = null;
            Handler.MainThreadPoster = MainQueue.Post;
            MainQueue.Install();
            NordicDfuDevice.Install();
            BiomechEngine.Sensor.FromSetting();
            beforeStart?.Invoke();
            var head = typeof(Valvadex.Droid.SplashScreenActivity).Assembly;
            AndroidHost.CreateApplication(head);
            AndroidHost.LaunchMainActivity(head);
        }

        public Page CurrentPage
        {
            get
            {
                Page page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Xamarin.Forms.Application.Current?.VisiblePage;
                while (page is NavigationPage || page is MultiPage<Page>)
                {
                    page = page is NavigationPage navigation ? navigation.CurrentPage : ((MultiPage<Page>)page).CurrentPage;
                }
                return page;
            }
        }

        public bool RunUntil(Func<bool> condition, double seconds = 10)
        {
            return MainQueue.RunUntil(condition, TimeSpan.FromSeconds(seconds));
        }

        public void Dispose()
        {
            // work the app still has in hand (a throttled reload, for one) ends on this phone, not on the next one
            MainQueue.RunFor(TimeSpan.FromSeconds(1));
            AndroidHost.Reset();
            Directory.Delete(_dataFolder, true);
        }
    }
}
