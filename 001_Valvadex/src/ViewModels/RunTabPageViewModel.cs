/*
 * View model for the run tab: it puts a chain of checks in front of starting a run and keeps
 * outdoor mode, voice coaching, the milestone summary text and a map centre in step with stored
 * preferences. StartRun reads the first stored Preference record from Realm and checks the
 * Bluetooth state, the paired device, the firmware letter and the calibration. A failed check
 * shows a dialog and may navigate elsewhere; passing them all opens the running page. Activation,
 * resume and OnNavigatingTo reload state from PreferencesHelper, and becoming active or switching
 * outdoor on starts a location loop that polls every 10 seconds while the tab is active and
 * outdoor. The _isNavigating, _tryToRun and _isUpdatingLocation flags drop repeated taps or
 * triggers while earlier work is still awaiting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using nexus.protocols.ble;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism;
using Prism.AppModel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Xamarin.Essentials;
using Valvadex.Services;
using Valvadex.Support.Extensions;
using Valvadex.Services.Preferences;
using Valvadex.Services.Status;
using Valvadex.TextResources;

using Xamarin.Forms.GoogleMaps;

namespace Valvadex.ViewModels
{
    public class RunTabPageViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware, IActiveAware, IApplicationLifecycleAware
    {
        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;
        private readonly IBluetoothLowEnergyAdapter _adapter;
        private readonly IModuleStatusChecker _moduleStatusChecker;
        private readonly IPageDialogService _dialogService;

        /// <summary>
        /// Raised from RaiseIsActiveChanged, which SetProperty calls only when IsActive really
        /// changes value.
        /// </summary>
        public event EventHandler IsActiveChanged;


        private string _summaryOptionContent;
        private bool _isActive;
        private bool _isVoiceCoachingActivated;
        private bool _isOutdoor;
        private bool _isSummaryInActive;
        private Location _mapCenterLocation;

        public bool IsVoiceCoachingActivated
        {
            set => SetProperty(ref _isVoiceCoachingActivated, value);
            get => _isVoiceCoachingActivated;
        }

        public bool IsActive
        {
            get => _isActive;
            // Setting the same value again does nothing, so the refresh in RaiseIsActiveChanged
            // runs once per real activation, not on every assignment.
            set => SetProperty(ref _isActive, value, RaiseIsActiveChanged);
        }

        public Location MapCenterLocation
        {
            set => SetProperty(ref _mapCenterLocation, value);
            get => _mapCenterLocation;
        }

        public bool IsOutdoor
        {
            set 
            {
                // The guard limits the preference write to real changes. Because the write happens
                // here, any code that forces IsOutdoor to false, such as LoadGpsStatus, also
                // overwrites the stored preference.
                if (_isOutdoor != value)
                {
                    // The callback starts UpdateLocation when the value changes. Switching to
                    // false does not cancel a running loop; the loop ends itself on its next
                    // check.
                    SetProperty(ref _isOutdoor, value, OnIsOutdoorPropertyChanged);
                    PreferencesHelper.IsOutdoor = value;
                }
            }
            get => _isOutdoor;
        }

        public string SummaryOptionContent
        {
            set => SetProperty(ref _summaryOptionContent, value);
            get => _summaryOptionContent;
        }

        public bool IsSummaryInActive
        {
            set => SetProperty(ref _isSummaryInActive, value);
            get => _isSummaryInActive;
        }

        public DelegateCommand StartRunCommand { set; get; }

        public DelegateCommand VoiceControlCommand { set; get; }

        public DelegateCommand OutdoorControlCommand { set; get; }

        public DelegateCommand SummaryControlCommand { set; get; }

        /// <summary>
        /// Shared by every navigation helper, so only one of them can be in flight. StartRun checks
        /// this flag but never sets it.
        /// </summary>
        private bool _isNavigating = false;
        private bool _isUpdatingLocation = false;
        /// <summary>
        /// Held for the whole of StartRun and cleared on every exit path, so a second tap during a
        /// dialog is ignored.
        /// </summary>
        private bool _tryToRun = false;
        public RunTabPageViewModel(INavigationService navigationService,
                                   IUserDialogs userDialog,
                                   IBluetoothLowEnergyAdapter adapter,
                                   IModuleStatusChecker moduleStatusChecker,
                                   IPageDialogService dialogService)
        {
            _navigationService = navigationService;
            _userDialog = userDialog;
            _adapter = adapter;
            _moduleStatusChecker = moduleStatusChecker;
            _dialogService = dialogService;

            StartRunCommand = new DelegateCommand(StartRun);
            VoiceControlCommand = new DelegateCommand(OpenVoiceFeedbackSetting);
            OutdoorControlCommand = new DelegateCommand(ToggleOutdoor);
            SummaryControlCommand = new DelegateCommand(NavigatetoSummaryControl);
        }

        private async void NavigatetoSummaryControl()
        {
            // A tap while a navigation is pending is dropped. The flag is cleared once
            // NavigateAsync completes, whether it succeeded or not.
            if (_isNavigating) return; _isNavigating = true;

            var result = await _navigationService.NavigateAsync("RootNavigationPage/MilestoneSettingPage", useModalNavigation : true);
            if(!result.Success)
            {
            }

            _isNavigating = false;
        }

        private async void NavigatetoOutdoorControl()
        {
            var result = await _navigationService.NavigateAsync("ToggleOutdoor");
            if (!result.Success)
            {
            }
        }

        private async void StartRun()
        {
            if (_tryToRun || _isNavigating) return;
            _tryToRun = true;
            // Every check that reads the Preference record happens inside this block, before the
            // Realm instance is disposed; the power-saving check below needs only IsOutdoor.
            using (var realm = await Realm.GetInstanceAsync())
            {
                // BLE Adaptor Check
                if (PreferencesHelper.BleAdapterState != EnabledDisabledState.Enabled)
                {
                    // Only a single close button is offered. Clearing _tryToRun lets the user tap
                    // Start again after turning Bluetooth on.
                    await _dialogService.DisplayAlertAsync(TextResource.Common_DialogBleTurnOnRequiredContent, null, TextResource.Common_DialogClose);
                    _tryToRun = false;
                    return;
                }

                var preference = realm.All<Core.Models.Domains.Preference>().FirstOrDefault();
                // Only the first Preference record is considered. A missing record, a null GUID or
                // a whitespace-only GUID all count as "no paired device".
                if ((preference == null) || (preference.DeviceGuid == null) || (preference.DeviceGuid.Trim().Length == 0))
                {
                    bool result = await _dialogService.DisplayAlertAsync(
                        TextResource.Common_DialogConnectDeviceTitle,
                        TextResource.Common_DialogConnectDeviceContent,
                        TextResource.Common_DialogConnect,
                        TextResource.Common_DialogLater
                    );

                    if (result)
                    {
                        // OpenMyDevicePage is not awaited, so _tryToRun is cleared as soon as the
                        // navigation has started.
                        OpenMyDevicePage();
                    }

                    _tryToRun = false;
                    return;
                }

                var firmwareVersion = preference.FirmwareVersion;

                // FirmwareVersion is compared with the character 'C'. Example: 'D' leads to the
                // calibration check (HeadAngleAdjustment must be set), while 'B' leads to the
                // firmware update prompt below.
                if (firmwareVersion >= 'C')
                {
                    if (preference.HeadAngleAdjustment == null)
                    {
                        var result = await _dialogService.DisplayAlertAsync(
                            TextResource.Common_DialogNotCalibratedTitle,
                            TextResource.Common_DialogNotCalibratedContent,
                            TextResource.Common_DialogNotCalibratedCalibrate,
                            TextResource.Common_Cancel
                        );

                        if(result)
                        {
                            OpenCalibrationPage();
                        }
                        _tryToRun = false;
                        return;
                    }
                } else
                {
                    // The loading overlay stays up while the prompt and any navigation run.
                    // Choosing Continue opens the running page directly, so for these firmware
                    // versions the power-saving check below is never reached.
                    using (UserDialogs.Instance.Loading())
                    {

                        var confirmAlert = await _dialogService.DisplayAlertAsync(
                            TextResource.Common_DialogFirmwareUpdateRequiredTitle,
                            TextResource.Common_DialogFirmwareUpdateRequiredContent,
                            TextResource.Common_DialogFirmwareUpdateRequiredUpdate,
                            TextResource.Common_DialogContinue
                        );

                        if(confirmAlert)
                        {
                            var navigationResult = await _navigationService.NavigateAsync("FirmwareUpdatePage");
                            if(navigationResult.Success == false)
                            {
                            }
                        } else
                        {
                            OpenDuringRunningPage();
                        }

                        _tryToRun = false;
                        return;
                    }

                }
            }



            // Reached only with firmware at 'C' or above and a stored calibration. The
            // power-saving warning applies only to outdoor runs; Cancel leaves the user on the
            // tab.
            if (IsOutdoor && _moduleStatusChecker.IsPowerSavingMode())
            {
                var result = await _dialogService.DisplayAlertAsync(
                    TextResource.Common_DialogPowerSavingModeTitle,
                    TextResource.Common_DialogPowerSavingModeContent,
                    TextResource.Common_Continue,
                    TextResource.Common_Cancel
                );

                if (result)
                {
                    OpenDuringRunningPage();
                }

                _tryToRun = false;
                return;
            }

            OpenDuringRunningPage();
            _tryToRun = false;
        }
        /// <summary>
        /// Switching off always succeeds. Switching on needs location permission, otherwise
        /// GrantPermissionPage is opened modally, and an available GPS module, otherwise an alert
        /// is shown; in both cases IsOutdoor stays false.
        /// </summary>
        private async void ToggleOutdoor()
        {
            bool currentState = IsOutdoor;
            if (currentState)
            {
                IsOutdoor = false;
            } else
            {
                // HasGpsPermission checks Permission.Location, the same check LoadGpsStatus uses
                // to force outdoor mode off.
                if(await HasGpsPermission() == false)
                {
                    using (UserDialogs.Instance.Loading())
                    {
                        var result = await _navigationService.NavigateAsync("GrantPermissionPage", useModalNavigation : true);
                        if (!result.Success)
                        {
                        }
                    }
                    
                    return;
                }

                if (_moduleStatusChecker.GetGpsModuleStatus() != GpsModuleStatus.Available)
                {
                    await _dialogService.DisplayAlertAsync(TextResource.Common_DialogGPSTitle,  TextResource.Common_DialogTurnOnGPSTitle, TextResource.Common_DialogClose);

                    return;
                }

                IsOutdoor = true;
            }
        }

        private async void OpenVoiceFeedbackSetting()
        {
            if (_isNavigating) return; _isNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("RootNavigationPage/FeedbackSensitivitySettingPage", useModalNavigation: true);
                if (!result.Success)
                {
                }
            }

            _isNavigating = false;
        }
        /// <summary>
        /// Opened from StartRun when the record has no HeadAngleAdjustment. The parameter asks the
        /// calibration page to show its close menu.
        /// </summary>
        private async void OpenCalibrationPage()
        {
            if (_isNavigating) return; _isNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("RootNavigationPage/CalibrationPage", new NavigationParameters()
                {
                    { "IsCloseMenuVisible", true }
                }, useModalNavigation : true);

                if (!result.Success)
                {
                }
            }

            _isNavigating = false;
        }

        /// <summary>
        /// Unlike the other helpers, this one pushes MyDevicePage non-modally and passes
        /// IsCloseMenuVisible as false.
        /// </summary>
        private async void OpenMyDevicePage()
        {
            if (_isNavigating) return; _isNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("MyDevicePage", new NavigationParameters() {
                    { "IsCloseMenuVisible", false }
                }, useModalNavigation: false);

                if (!result.Success)
                {
                }
            }

            _isNavigating = false;
        }

        /// <summary>
        /// Shared end point of every successful StartRun path. No loading overlay is shown here.
        /// </summary>
        private async void OpenDuringRunningPage()
        {
            if (_isNavigating) return; _isNavigating = true;
            var result = await _navigationService.NavigateAsync("RootNavigationPage/DuringRunningPage", useModalNavigation: true);
            if (!result.Success)
            {
            }

            _isNavigating = false;
        }

        /// <summary>
        /// IsSummaryInActive is true only when MilestoneType is None. Each live-coaching variant
        /// shares the text of its plain counterpart, and any other MilestoneValue leaves the
        /// previous text in place. Example: OneUnit with IsMetric false gives "1mi".
        /// </summary>
        public void UpdateSummaryContent()
        {
            IsSummaryInActive = false;
            if (PreferencesHelper.MilestoneType == (int)MilestoneType.None)
            {
                IsSummaryInActive = true;
            }

            if(PreferencesHelper.MilestoneValue == (int)MilestoneValue.HalfUnit || PreferencesHelper.MilestoneValue == (int)MilestoneValue.HalfUnitLiveCoaching)
            {
                SummaryOptionContent = "0.5" + ((PreferencesHelper.IsMetric) ? "km" : "mi");
            }

            if (PreferencesHelper.MilestoneValue == (int)MilestoneValue.OneUnit || PreferencesHelper.MilestoneValue == (int)MilestoneValue.OneUnitLiveCoaching)
            {
                SummaryOptionContent = "1" + ((PreferencesHelper.IsMetric) ? "km" : "mi");
            }

        }

        /// <summary>
        /// Refreshes the summary and voice state before the page appears, so values changed on the
        /// milestone or feedback pages are shown on return.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
        {
            UpdateSummaryContent();
            LoadVoiceFeedbackEnabled();
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Subscribers are notified first. Every refresh runs only on activation; deactivation
        /// needs no work because the location loop reads IsActive itself.
        /// </summary>
        protected void RaiseIsActiveChanged()
        {
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
            if (IsActive)
            {
                LoadVoiceFeedbackEnabled();
                LoadGpsStatus();
                UpdateLocation();
                UpdateSummaryContent();
            }
        }

        /// <summary>
        /// Only one loop runs at a time. Each pass uses the last known location when
        /// LocationWhenInUse is granted; otherwise it geocodes the English name of the stored
        /// region and takes the first result. Example: if the tab is deactivated during the 10 s
        /// delay, the loop exits after that wait and clears _isUpdatingLocation. If the tab is not
        /// active and outdoor at entry, the flag is cleared at once.
        /// </summary>
        private async void UpdateLocation()
        {
            if (_isUpdatingLocation) return; _isUpdatingLocation = true;
            bool _loadingFlag = IsActive && IsOutdoor;
            while (_loadingFlag)
            {
                Location location = new Location();
                var permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
                
                try
                {
                    if (permissionStatus == PermissionStatus.Granted)
                    {
                        location = await Geolocation.GetLastKnownLocationAsync();
                    } else
                    {
                        var region_name = PreferencesHelper.RegionInfo.EnglishName;
                        var locations = await Geocoding.GetLocationsAsync(region_name);
                        var tmp = locations?.FirstOrDefault();

                        location = tmp;
                    }


                }
                catch (Exception)
                {
                    // Lookup failures are swallowed for this pass only; the loop continues and
                    // tries again after the delay.
                    location = null;
                }

                // A null result, from a failed lookup or no geocoding match, leaves the stored
                // location and the map centre unchanged.
                if (location != null)
                {
                    PreferencesHelper.CurrentLocation = location;
                    MapCenterLocation = location;
                }

                await Task.Delay(TimeSpan.FromSeconds(10));

                _loadingFlag = IsActive && IsOutdoor;
            }
            _isUpdatingLocation = false;
        }
        private void LoadVoiceFeedbackEnabled()
        {
            IsVoiceCoachingActivated = PreferencesHelper.VoiceFeedbackEnabled;
        }

        /// <summary>
        /// Restores the saved outdoor flag, then forces it off if GPS is unavailable or permission
        /// is missing. Restoring true triggers UpdateLocation through the IsOutdoor setter, and the
        /// _isUpdatingLocation guard keeps the later direct call from starting a second loop.
        /// </summary>
        private async void LoadGpsStatus()
        {
            IsOutdoor = PreferencesHelper.IsOutdoor;

            if (_moduleStatusChecker.GetGpsModuleStatus() != GpsModuleStatus.Available)
            {
                IsOutdoor = false;
            }

            if(await HasGpsPermission() == false)
            {
                IsOutdoor = false;
            }
        }

        private async Task<bool> HasGpsPermission()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            return (status == PermissionStatus.Granted);
        }

        /// <summary>
        /// The refresh is queued on the main thread and runs after OnResume returns. It does not
        /// check IsActive, but the location loop only polls while the tab is active and outdoor.
        /// </summary>
        public void OnResume()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                LoadVoiceFeedbackEnabled();
                LoadGpsStatus();
                UpdateLocation();
            });

        }
        /// <summary>
        /// Invoked by SetProperty only when IsOutdoor really changes.
        /// </summary>
        private void OnIsOutdoorPropertyChanged()
        {
            UpdateLocation();
        }


        public void OnSleep()
        {
        }
    }
}
