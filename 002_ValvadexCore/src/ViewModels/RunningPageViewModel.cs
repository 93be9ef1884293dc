/*
 * Backs the screen that starts a run. It loads the voice and outdoor switches from the Realm
 * Setting record and lets the user toggle them, writing each change straight back. Starting a run
 * needs a stored device GUID in the Preference record; with outdoor on, power-saving mode brings
 * up a warning that can still let the run go ahead. Turning outdoor on asks for location
 * permission and checks the GPS module, and any alert is queued on the main thread. All commands
 * share IsBusy, so only one runs at a time; a successful start keeps it set until the navigation
 * to DuringRunningPage finishes.
 */
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Services;
using Valvadex.Core.Support;
using Valvadex.Core.UserControl;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Core.Properties;
using Realms;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Valvadex.Services.Status;
using Settings = Valvadex.Services.Preferences.PreferencesHelper;
using Valvadex.Core.Database;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    public class RunningPageViewModel : ViewModelBase<BaseNavigationParam>
    {

        /// <summary>
        /// Reports GPS module availability and power-saving mode; it is consulted when loading,
        /// when outdoor is turned on and when a run starts.
        /// </summary>
        private readonly IModuleStatusChecker _moduleStatusChecker;

        /// <summary>
        /// IPageDialogService
        /// </summary>
        readonly IPageDialogService _dialogService;

        #region Properties
        bool _isVoiceEnabled;
        /// <summary>
        /// Voice feedback check
        /// </summary>
        public bool IsVoiceEnabled
        {
            get { return _isVoiceEnabled; }
            set { SetProperty(ref _isVoiceEnabled, value); }
        }

        /// <summary>
        /// True only when the stored setting is on and the GPS module was Available at load or
        /// toggle time; its value is passed on to DuringRunningPage.
        /// </summary>
        bool _isOutdoor;
        /// <summary>
        /// GPS checking
        /// </summary>
        public bool IsOutdoor
        {
            get { return _isOutdoor; }
            set { SetProperty(ref _isOutdoor, value); }
        }
        #endregion Properties

        #region Commands
        public DelegateCommand NavigateToDuringRunningPageCommand { get; private set; }
        public DelegateCommand ToggleIsVoiceEnabledCommand { get; private set; }
        public DelegateCommand ToggleIsOutdoorCommand { get; private set; }
        #endregion Commands

        #region Constructor
        public RunningPageViewModel(INavigationService navigationService, IPageDialogService dialogService, IModuleStatusChecker moduleStatusChecker)
            : base(navigationService)
        {
            _dialogService = dialogService;
            _moduleStatusChecker = moduleStatusChecker;

            //Commands
            NavigateToDuringRunningPageCommand = new DelegateCommand(StartRun);
            ToggleIsVoiceEnabledCommand = new DelegateCommand(ToggleIsVoiceEnabled);
            ToggleIsOutdoorCommand = new DelegateCommand(ToggleIsOutdoor);
            //Events
            IsActiveChanged += OnIsActiveChanged;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Runs whenever IsActive changes, including on deactivation, which the second test skips.
        /// On first run the tutorial navigation is only queued on the main thread, so IsBusy is
        /// already false again by the load check and data still loads while the page is active.
        /// </summary>
        private async void OnIsActiveChanged(object sender, EventArgs eventArgs)
        {
            if (Settings.IsFirstRun)
            {//First run
                IsBusy = true;
                // The stored flag is cleared before navigating, so a later activation does not
                // queue the tutorial again.
                Settings.IsFirstRun = false;
                Device.BeginInvokeOnMainThread(NavigateToRunningTutorialPage);//Navigate to tutorial page.
                IsBusy = false;
            }
            if (IsActive && !IsBusy)
            {
                await LoadDataAsync(NavigationParam);
            }
        }

        private void ToggleIsVoiceEnabled()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            //Save voice settings.

            using (Realm realm = Realm.GetInstance())
            {
                Setting setting = realm.GetSetting();
                // The property flips first so the bound switch and the written value agree; the
                // managed Setting is changed inside Write because Realm objects may only be
                // modified in a write transaction.
                IsVoiceEnabled = !IsVoiceEnabled;
                realm.Write(() =>
                {
                    setting.IsVoiceEnabled = IsVoiceEnabled;
                });
            }

            IsBusy = false;
        }

        private async void ToggleIsOutdoor()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            // The target state is computed once: turning on depends on the permission and GPS
            // check, while turning off always succeeds and stores false.
            var isOutdoor = !IsOutdoor;
            using (Realm realm = Realm.GetInstance())
            {
                Setting setting = realm.GetSetting();

                if (isOutdoor)
                {
                    // Ends up on only if permission is granted and the GPS module is Available;
                    // otherwise false is stored, so a failed attempt leaves outdoor off.
                    IsOutdoor = await CheckGpsAvailable();

                    realm.Write(() =>
                    {
                        setting.IsOutdoor = IsOutdoor;
                    });
                }
                else
                {
                    IsOutdoor = false;
                    realm.Write(() =>
                    {
                        setting.IsOutdoor = IsOutdoor;
                    });
                }
            }

            IsBusy = false;
        }

        /// <summary>
        /// Runs the checks on a worker task and blocks on the plugin calls with .Result there, not
        /// on the calling thread. Returns false when LocationWhenInUse is still not granted after
        /// an optional request, or when the GPS module is not Available; each failure queues an
        /// alert on the main thread.
        /// </summary>
        private Task<bool> CheckGpsAvailable()
        {
            return Task.Factory.StartNew(() =>
            {
                var status = CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse).Result;
                // The user is asked only when the permission is not already granted, and the
                // request result replaces the checked status.
                if (status != PermissionStatus.Granted)
                {
                    var results = CrossPermissions.Current.RequestPermissionsAsync(Permission.LocationWhenInUse).Result;
                    status = results[Permission.LocationWhenInUse];
                }

                if (status != PermissionStatus.Granted)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _dialogService.DisplayAlertAsync(AppResources.AlertMessagePermissionTitle, AppResources.AlertMessagePermissionWarning, AppResources.AlertMessageConfirm);
                    });
                    return false;
                }

                if (_moduleStatusChecker.GetGpsModuleStatus() != GpsModuleStatus.Available)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _dialogService.DisplayAlertAsync(AppResources.AlertMessageGPSTitle, AppResources.AlertMessageTurnOnGPS, AppResources.AlertMessageConfirm);
                    });
                }
                return _moduleStatusChecker.GetGpsModuleStatus() == GpsModuleStatus.Available;
            });
        }

        /// <summary>
        /// Starts a run after two gates. Without a device GUID it offers the Bluetooth settings
        /// instead. With outdoor on in power-saving mode it warns that GPS may not work and starts
        /// only if the user confirms. IsBusy is released on each early exit; on the normal path
        /// NavigateToDuringRunningPage releases it after navigating.
        /// </summary>
        private void StartRun()
        {
            if(IsBusy)
            {
                return;
            }
            IsBusy = true;

            using (Realm realm = Realm.GetInstance())
            {
                Preference preference = realm.All<Preference>().FirstOrDefault();
                // A DeviceGuid of "   " trims to length zero and counts as no paired device, the
                // same as null or a missing Preference row.
                if (preference == null || preference.DeviceGuid == null || preference.DeviceGuid.Trim().Length == 0)
                {
                    ShowDeviceSettingNeededDialog(AppResources.AlertMessageConnectBiomechEngine);

                    IsBusy = false;
                    return;
                }
            }

            if (IsOutdoor && _moduleStatusChecker.IsPowerSavingMode())
            {
                ShowGpsMayNotWorkDialog(AppResources.AlertMessagePowerSavingModeContent);

                IsBusy = false;
                return;
            }

            NavigateToDuringRunningPage();
        }

        /// <summary>
        /// The dialog is queued on the main thread and the method returns at once; the connect
        /// button opens BluetoothSettingPage with no navigation parameter, and the other button
        /// only closes the dialog.
        /// </summary>
        private void ShowDeviceSettingNeededDialog(string message)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var ok = await _dialogService.DisplayAlertAsync(AppResources.AlertMessageConnectDeviceTitle,
                                             message,
                                             AppResources.AlertMessageConnect,
                                             AppResources.AlertMessageLater);
                if (ok)
                {
                    await NavigateAsyncRelative(null, "BluetoothSettingPage");
                }
            });
        }

        /// <summary>
        /// Confirming starts the run anyway with the current voice and outdoor values; cancelling
        /// only closes the dialog, since StartRun has already released IsBusy.
        /// </summary>
        private void ShowGpsMayNotWorkDialog(string message)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var ok = await _dialogService.DisplayAlertAsync(AppResources.AlertMessagePowerSavingModeTitle,
                                             message,
                                             AppResources.AlertMessagePowerSavingModeConfirm,
                                             AppResources.AlertMessagePowerSavingModeCancel);
                if (ok)
                {
                    NavigateToDuringRunningPage();
                }
            });
        }

        /// <summary>
        /// Reads the Setting record on a thread-pool task, with its own Realm instance because a
        /// Realm instance belongs to the thread that opened it. Outdoor is restored only when it
        /// was saved on and the GPS module is Available now, so a stored true with GPS off loads as
        /// false and the stored value is left as it is.
        /// </summary>
        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                using (Realm realm = Realm.GetInstance())
                {
                    Setting setting = realm.GetSetting();
                    IsVoiceEnabled = setting.IsVoiceEnabled;
                    IsOutdoor = setting.IsOutdoor && _moduleStatusChecker.GetGpsModuleStatus() == GpsModuleStatus.Available;
                }
            });
        }

        /// <summary>
        /// Detaches the handler attached in the constructor, so a destroyed view model stops
        /// reacting to activation changes.
        /// </summary>
        public override void Destroy()
        {
            IsActiveChanged -= OnIsActiveChanged;
        }

        /// <summary>
        /// Navigation
        /// </summary>
        public async void NavigateToRunningTutorialPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam(TransitionType.Fade), "RunningTutorialPage");
            IsBusy = false;
        }

        private void NavigateToDuringRunningPage()
        {
            // The two switches are copied into the parameter before the navigation is queued, so
            // toggles made after this do not change what DuringRunningPage receives.
            DuringRunningNavigationParam parameters = new DuringRunningNavigationParam(TransitionType.None);
            parameters.IsVoiceFeedbackEnabled = IsVoiceEnabled;
            parameters.IsOutdoor = IsOutdoor;

            Device.BeginInvokeOnMainThread(async () =>
            {
                await NavigateAsyncRelative(parameters, "DuringRunningPage");
                // This is where the IsBusy set by StartRun is released, once the navigation has
                // completed.
                IsBusy = false;
            });
        }

        #endregion Methods


    }
}
