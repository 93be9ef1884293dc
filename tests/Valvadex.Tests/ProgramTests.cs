/*
 * Drives the program through its full start-up on a Phone and checks where navigation lands. One
 * test takes a fresh install through the region question to StartPage. The other navigates to each
 * page name the registry lists, starting from StartPage, and gathers every mismatch into one
 * failing assertion instead of stopping at the first. Pages listed in holding each get a phone of
 * their own, and the rest share one phone. Parallel runs are turned off because each Phone sets
 * process-wide environment variables, the current Forms application and the shared main queue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Prism.Navigation;
using Realms;
using Valvadex.Core.Models.Domains;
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
            // No region is set before start, so the program opens on DetectEuPage instead of
            // StartPage.
            using var phone = new Phone();

            Assert.True(phone.RunUntil(() => phone.CurrentPage is DetectEuPage));
            var detectEu = (DetectEuPageViewModel)phone.CurrentPage.BindingContext;
            // The region is picked on the view model before DoneCommand runs; the last assertion
            // checks that it reached PreferencesHelper.
            detectEu.SelectedRegion = new RegionInfo("SE");
            detectEu.DoneCommand.Execute();

            Assert.True(phone.RunUntil(() => phone.CurrentPage is StartPage));
            Assert.IsType<StartPageViewModel>(phone.CurrentPage.BindingContext);
            Assert.Equal("SE", PreferencesHelper.RegionInfo.TwoLetterISORegionName);
        }

        [Fact]
        public void EveryRegisteredPageOpens()
        {
            // These keep the user while they talk to the device, so each opens on a phone of its own.
            var holding = new[] { nameof(LedSettingPage), nameof(FirmwareProgressPage) };
            var failures = new List<string>();
            // The first call opens every page except the holding ones, all on one phone; each
            // later call builds a fresh phone inside OpenPages.
            OpenPages(names => names.Except(holding), failures);
            foreach (var name in holding)
            {
                OpenPages(names => new[] { name }, failures);
            }
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }

        /// <summary>
        /// choose narrows the registry's names, and failures collects one line per bad page across
        /// every call.
        /// </summary>
        private static void OpenPages(Func<IEnumerable<string>, IEnumerable<string>> choose, List<string> failures)
        {
            // OnStartPage sets the region before start, so the phone skips the region question and
            // waits on StartPage.
            using var phone = Phone.OnStartPage("KR");
            var navigation = phone.Navigation;

            // Every page gets the same parameters; RunningRecordIndex 1 matches the LocalIndex of
            // the run written before each navigation.
            var parameters = new NavigationParameters { { "RunningRecordIndex", 1L }, { "UnitType", MetricChartTypeEnum.Cadence } };

            // ToList fixes the chosen names before the loop; RootNavigationPage, the root of each
            // path, and InitializingPage are not opened.
            foreach (var name in choose(PageNavigationRegistry.Names.Where(n => n != nameof(RootNavigationPage) && n != nameof(InitializingPage))).ToList())
            {
                // A registered device (out of range) and a saved run, as the device and history pages find them
                // (pages met before, such as account deletion, may have cleared them).
                using (var realm = Realm.GetInstance())
                {
                    realm.Write(() =>
                    {
                        // The true argument makes Realm update an object whose primary key is
                        // already stored instead of throwing.
                        realm.Add(new Preference { DeviceGuid = Guid.NewGuid().ToString(), DeviceName = "SOUL", ModelNo = 100, FirmwareVersion = 'C' }, true);
                        // RegisteredTime is in Unix milliseconds; RecordingTime 1,800,000 ms is 30
                        // minutes.
                        realm.Add(new RunningRecord { LocalIndex = 1, Title = "Morning Run", RegisteredTime = 1_700_000_000_000, RecordingTime = 1_800_000, Height = 1.7f, Weight = 65, Finished = true, UuidBytes = Guid.NewGuid().ToByteArray() }, true);
                    });
                }
                // The absolute path rebuilds the stack as RootNavigationPage then StartPage before
                // pushing the page, so each page opens from the same place.
                var navigated = navigation.NavigateAsync("/RootNavigationPage/StartPage/" + name, parameters);
                try
                {
                    // The bool result is ignored here; a timeout shows as an incomplete task in
                    // the check below, while an exception raised on the main queue comes out of
                    // RunUntil.
                    phone.RunUntil(() => navigated.IsCompleted);
                }
                catch (Exception e)
                {
                    failures.Add($"{name}: threw {e.Message}");
                    continue;
                }
                // A page shown as a popup sits on the popup stack, so that is looked at before the
                // top of the main navigation page.
                var page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? ((NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage;
                // A page passes only if its type name equals the registered name, it is a
                // multi-page or has content, and its BindingContext type is the name plus
                // ViewModel.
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
        }
    }
}
