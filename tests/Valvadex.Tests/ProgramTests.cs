using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Prism;
using Prism.Navigation;
using Rg.Plugins.Popup.Services;
using Valvadex.Services.Preferences;
using Valvadex.ViewModels;
using Valvadex.Views;
using Xamarin.Forms;
using Xunit;
using StartPage = Valvadex.Views.Soul.StartPage;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Valvadex.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void FreshInstallAsksForTheCountryThenShowsStartPage()
        {
            using var phone = new Phone();

            Assert.True(phone.RunUntil(() => phone.CurrentPage is DetectEuPage));
            var detectEu = (DetectEuPageViewModel)phone.CurrentPage.BindingContext;
            detectEu.SelectedRegion = new RegionInfo("SE");
            detectEu.DoneCommand.Execute();

            Assert.True(phone.RunUntil(() => phone.CurrentPage is StartPage));
            Assert.IsType<StartPageViewModel>(phone.CurrentPage.BindingContext);
            Assert.Equal("SE", PreferencesHelper.RegionInfo.TwoLetterISORegionName);
        }

        [Fact]
        public void EveryRegisteredPageOpens()
        {
            using var phone = new Phone(() => PreferencesHelper.RegionInfo = new RegionInfo("KR"));
            Assert.True(phone.RunUntil(() => phone.CurrentPage is StartPage));
            var navigation = (INavigationService)typeof(PrismApplicationBase)
                .GetProperty("NavigationService", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(PrismApplicationBase.Current);

            // These open only with a connected device or a saved run, which their callers always have.
            var needDeviceOrRun = new[] { "CalibrationOverlayPage", "FirmwareProgressPage", "LedSettingPage", "DuringRunningPage", "MetricChartPage" };
            var failures = new List<string>();
            foreach (var name in PageNavigationRegistry.Names.Except(needDeviceOrRun).Where(n => n != nameof(RootNavigationPage) && n != nameof(InitializingPage)).ToList())
            {
                var navigated = navigation.NavigateAsync("/RootNavigationPage/StartPage/" + name);
                try
                {
                    phone.RunUntil(() => navigated.IsCompleted);
                }
                catch (Exception e)
                {
                    failures.Add($"{name}: threw {e.Message}");
                    continue;
                }
                var page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? ((NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage;
                if (!navigated.IsCompleted || !navigated.Result.Success)
                {
                    failures.Add(name + ": " + (navigated.IsCompleted ? navigated.Result.Exception?.Message : "timed out"));
                }
                else if (page.GetType().Name != name || !(page is MultiPage<Page> || ((ContentPage)page).Content != null)
                    || page.BindingContext?.GetType().Name != name + "ViewModel")
                {
                    failures.Add($"{name}: shows {page.GetType().Name} bound to {page.BindingContext?.GetType().Name}");
                }
            }
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }
    }
}
