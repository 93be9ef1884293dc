/*
 * Drives the tutorial screen's skip, back and Bluetooth-setup buttons, using the stored
 * first-login flag to decide where skipping leads. On a first login, skipping opens the tabbed
 * RunningPage; otherwise it returns to the previous page. Opening Bluetooth setup also marks the
 * first login as done.
 */
using System;
using Valvadex.Core.NavigationParams;
using Settings = Valvadex.Services.Preferences.PreferencesHelper;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Prism.AppModel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
    public class TutorialPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public DelegateCommand NavigateToRunningPageCommand { get; set; }

        public DelegateCommand NavigateToBluetoothSettingPageCommand { get; set; }

        public DelegateCommand SkipCommand { get; set; }

        public DelegateCommand NavigateToBackCommand { get; set; }

        public TutorialPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            SkipCommand = new DelegateCommand(Skip);
            NavigateToBluetoothSettingPageCommand = new DelegateCommand(NavigateToBluetoothSettingPage);

            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }

        public override void Destroy()
        {
        }

        private void Skip()
        {
            // NavigateToRunningPage runs only until its first await, so the flag is set to false
            // before the navigation has finished.
            if (Settings.IsFirstLogin)
            {
                NavigateToRunningPage();
                Settings.IsFirstLogin = false;
            }
            else
            {
                NavigateToBack();
            }
        }

        private async void NavigateToRunningPage()
        {
            /* 두번 탭 방지 */
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            await NavigateAsyncTabbedPage(parameters: null, pages: "RunningPage");
            
            IsBusy = false;
        }

        private async void NavigateToBluetoothSettingPage()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // Passes SettingPage and BluetoothSettingPage together as one route to the tabbed-page
            // URI builder.
            await NavigateAsyncTabbedPage(parameters: null
                                , pages: new[]
                                        {
                                            "SettingPage"
                                            , "BluetoothSettingPage"
                                        }
                                        );

            IsBusy = false;

            // Here the flag is cleared only after the navigation completes, unlike in Skip.
            Settings.IsFirstLogin = false;
        }

        private async void NavigateToBack()
        {
            // Back navigation has no IsBusy guard, so it still works while a forward navigation is
            // running.
            await GoBackAsync();
        }
    }
}
