/*
 * Backs a settings tab: it exposes labels, status values and visibility flags for the view to bind
 * to, plus fourteen commands that each navigate to a page, compose a support email or ask for a
 * store review. When the tab host sets IsActive to true, OnActive reads the user and the first
 * stored Preference from Realm and refreshes verification, registration, calibration and firmware
 * state. All navigation handlers share the _isOnNavigating flag, so a tap that arrives while
 * another navigation is still being awaited is ignored. The contact command fills a plain-text
 * email body from device, app, account and stored device data and hands it to the platform email
 * composer.
 */
using Acr.UserDialogs;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Database;
using Valvadex.Services.Review;
using Valvadex.TextResources;
using Valvadex.UIComponents;
using Valvadex.Models;
using Prism;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    /// <summary>
    /// Implements Prism's IActiveAware, so the tab container sets IsActive when this tab is
    /// selected or left, and the view model raises IsActiveChanged after each change.
    /// </summary>
    public class SettingTabPageViewModel : BindableBase, IActiveAware
    {
        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;
        private readonly IRequestReview _requestReview;

        private string _accountVerifyLabel;
        public string AccountVerifyLabel
        {
            get => _accountVerifyLabel;
            set => SetProperty(ref _accountVerifyLabel, value);
        }

        /// <summary>
        /// OnActive sets this to Error only when the email is not verified; when it is verified,
        /// this property is not written at all.
        /// </summary>
        private SettingsItemType _accountVerifyStatus;
        public SettingsItemType AccountVerifyStatus
        {
            get => _accountVerifyStatus;
            set => SetProperty(ref _accountVerifyStatus, value);
        }

        private string _calibrationLabel;
        public string CalibrationLabel
        {
            get => _calibrationLabel;
            set => SetProperty(ref _calibrationLabel, value);
        }

        private string _myDeviceLabel;
        public string MyDeviceLabel
        {
            get => _myDeviceLabel;
            set => SetProperty(ref _myDeviceLabel, value);
        }

        private SettingsItemType _myDeviceStatus;
        public SettingsItemType MyDeviceStatus
        {
            get => _myDeviceStatus;
            set => SetProperty(ref _myDeviceStatus, value);
        }

        /// <summary>
        /// Set to Disabled when no Preference record exists and to Normal when one does, so it
        /// follows device registration rather than account state.
        /// </summary>
        private SettingsItemType _myDeviceSubMenuStatus;
        public SettingsItemType MyDeviceSubMenuStatus
        {
            get => _myDeviceSubMenuStatus;
            set => SetProperty(ref _myDeviceSubMenuStatus, value);
        }

        private string _firmwareVersion;
        public string FirmwareVersion
        {
            get => _firmwareVersion;
            set => SetProperty(ref _firmwareVersion, value);
        }

        private string _appVersion;
        public string AppVersion
        {
            get => _appVersion;
            set => SetProperty(ref _appVersion, value);
        }

        private bool _isEmailVerified;
        public bool IsEmailVerified
        {
            get => _isEmailVerified;
            set => SetProperty(ref _isEmailVerified, value);
        }

        private bool _isDeviceRegistered;
        public bool IsDeviceRegistered
        {
            get => _isDeviceRegistered;
            set => SetProperty(ref _isDeviceRegistered, value);
        }

        private bool _isActive;
        public bool IsActive
        {
            get => _isActive;
            // SetProperty runs OnActive only when the value actually changes, so it runs on every
            // switch from false to true and from true to false.
            set => SetProperty(ref _isActive, value, OnActive);
        }

        /// <summary>
        /// Written only when a Preference record exists; OnActive sets it from a character
        /// comparison on that record's firmware code.
        /// </summary>
        private bool _isCalibrationEnabled;
        public bool IsCalibrationEnabled
        {
            get => _isCalibrationEnabled;
            set => SetProperty(ref _isCalibrationEnabled, value);
        }

        /// <summary>
        /// A constant true, so IsShowingLedSetting below is always true whatever IsRfpBio holds.
        /// </summary>
        public bool IsSoulFit => true;

        private bool _isRfpBio;
        public bool IsRfpBio
        {
            get => _isRfpBio;
            // IsShowingLedSetting is computed and has no setter of its own, so a change to
            // IsRfpBio has to raise its change notification here for bindings to re-read it.
            set => SetProperty(ref _isRfpBio, value, () =>
            {
                RaisePropertyChanged(nameof(IsShowingLedSetting));
            });
        }

        private bool _isReviewVisible;
        public bool IsReviewVisible
        {
            get => _isReviewVisible;
            set => SetProperty(ref _isReviewVisible, value);
        }

        public bool IsShowingLedSetting => IsSoulFit || IsRfpBio;

        public DelegateCommand ProfileCommand { get; set; }
        public DelegateCommand AccountCommand { get; set; }
        public DelegateCommand ConnectedServicesCommand { get; set; }
        public DelegateCommand MyDeviceCommand { get; set; }
        public DelegateCommand CalibrationCommand { get; set; }
        public DelegateCommand FirmwareUpdateCommand { get; set; }
        public DelegateCommand LedSettingsCommand { get; set; }
        public DelegateCommand SetupTutorialCommand { get; set; }
        public DelegateCommand AboutUsCommand { get; set; }
        public DelegateCommand LegalPrivacyCommand { get; set; }
        public DelegateCommand FaqCommand { get; set; }
        public DelegateCommand ContactUsCommand { get; set; }
        public DelegateCommand ReviewRunspectCommand { get; set; }
        public DelegateCommand NoticeCommand { get; set; }

        /// <summary>
        /// One flag serves every navigation handler, so an unfinished navigation to any page blocks
        /// taps on all the others until it completes.
        /// </summary>
        private bool _isOnNavigating = false;
        public event EventHandler IsActiveChanged;

        /// <summary>
        /// All collaborators are supplied by the container; IsReviewVisible is decided once here
        /// and is not recomputed when the tab is reactivated.
        /// </summary>
        public SettingTabPageViewModel(INavigationService navigationService, IUserDialogs userDialog, IRequestReview requestReview)
        {
            _navigationService = navigationService;
            _userDialog = userDialog;
            _requestReview = requestReview;

            ProfileCommand = new DelegateCommand(NavigateToProfilePage);
            AccountCommand = new DelegateCommand(NavigateToAccountPage);
            ConnectedServicesCommand = new DelegateCommand(NavigateToConnectedServicesPage);
            MyDeviceCommand = new DelegateCommand(NavigateToMyDevicePage);
            CalibrationCommand = new DelegateCommand(NavigateToCalibrationPage);
            FirmwareUpdateCommand = new DelegateCommand(NavigateToFirmwareUpdatePage);
            LedSettingsCommand = new DelegateCommand(NavigateToLedSettingsPage);
            SetupTutorialCommand = new DelegateCommand(NavigateToSetupTutorialPage);
            AboutUsCommand = new DelegateCommand(NavigateToAboutUsPage);
            LegalPrivacyCommand = new DelegateCommand(NavigateToLegalPrivacyPage);
            FaqCommand = new DelegateCommand(NavigateToFaqPage);
            ContactUsCommand = new DelegateCommand(EmailToValvadex);
            // Starts empty; EmailToValvadex adds the support address only when it is missing, so
            // repeated taps on Contact Us never add it twice.
            ContactTo = new System.Collections.Generic.List<string>();
            ReviewRunspectCommand = new DelegateCommand(SendRequestToReview);
            NoticeCommand = new DelegateCommand(NavigateToNoticeListPage);

            IsReviewVisible = requestReview.IsPlayStoreOrAppStore();
        }
        /// <summary>
        /// This is the pattern shared by the navigation handlers: leave if a navigation is running,
        /// set the flag, show a loading overlay that the using block disposes after the await, then
        /// clear the flag. It is async void because DelegateCommand takes a plain Action.
        /// </summary>
        private async void NavigateToProfilePage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;
            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("ProfilePage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToAccountPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;
            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("AccountPage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToConnectedServicesPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;
            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("ConnectedServicesPage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToMyDevicePage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;
            using (UserDialogs.Instance.Loading())
            {
                // The target page receives IsCloseMenuVisible = false through its Prism navigation
                // parameters.
                var parameters = new NavigationParameters
                {
                    { "IsCloseMenuVisible", false }
                };
                // With useModalNavigation set to false, the page is pushed onto the current
                // navigation stack instead of being shown modally.
                var result = await _navigationService.NavigateAsync("MyDevicePage", parameters, useModalNavigation: false);
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToCalibrationPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("CalibrationPage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }

        private async void NavigateToFirmwareUpdatePage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("FirmwareUpdatePage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToLedSettingsPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            UserDialogs.Instance.ShowLoading();
            var result = await _navigationService.NavigateAsync("LedSettingPage");
            if (!result.Success)
            {
                UserDialogs.Instance.HideLoading();
            }
            _isOnNavigating = false;
        }
        private async void NavigateToSetupTutorialPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                // The two-segment URI makes Prism create RootNavigationPage with the tutorial page
                // inside it and present that stack modally, rather than pushing the tutorial onto
                // this tab's stack.
                var result = await _navigationService.NavigateAsync("RootNavigationPage/TutorialHowToConnectPage", useModalNavigation: true);
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }

        private async void NavigateToAboutUsPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("AboutUsPage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToLegalPrivacyPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("LegalPrivacyPage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToFaqPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("FaqPage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        private async void NavigateToNoticeListPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            using (UserDialogs.Instance.Loading())
            {
                var result = await _navigationService.NavigateAsync("NoticeListPage");
                if (!result.Success)
                {
                }
            }
            _isOnNavigating = false;
        }
        /// <summary>
        /// The call is synchronous, so the loading overlay covers only the RequestingReview call
        /// itself. Any exception it throws is caught and dropped, so a failed request has no effect
        /// on the tab.
        /// </summary>
        private void SendRequestToReview()
        {
            try
            {
                using (UserDialogs.Instance.Loading())
                {
                    _requestReview.RequestingReview();
                }
            }
            catch (Exception)
            {
            }
        }
        private System.Collections.Generic.List<string> ContactTo;
        /// <summary>
        /// Xamarin.Essentials throws FeatureNotSupportedException when the device cannot compose
        /// email; both that and any other exception are swallowed, so the command just does
        /// nothing.
        /// </summary>
        private async void EmailToValvadex()
        {
            try
            {
                if (!ContactTo.Contains("support@company.example"))
                    ContactTo.Add("support@company.example");

                var message = new EmailMessage
                {
                    Subject = "",
                    Body = BuildContactEmail(),
                    To = ContactTo
                };

                // The body is built synchronously by BuildContactEmail before the composer opens,
                // so the Realm reads in it finish first.
                await Email.ComposeAsync(message);

            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens its own Realm instance, which the using block disposes before returning, and
        /// appends four numbered sections separated by blank lines. Example: with a Preference
        /// whose HeadAngleAdjustment is set, section 4 reads "&lt;DeviceName&gt;,
        /// ModelNo:&lt;ModelNo&gt;, Firmware:&lt;FirmwareVersion&gt;, Calibrated".
        /// </summary>
        private string BuildContactEmail()
        {
            var email = "";

            using (var realm = Realm.GetInstance())
            {
                // Only the first Preference record is used; null means no device is registered and
                // leads to the "Device not registered." line in section 4.
                var preference = realm.All<Preference>().FirstOrDefault();
                email += "1. Device Information\n";
                email += Xamarin.Essentials.DeviceInfo.Manufacturer + " " + Xamarin.Essentials.DeviceInfo.Model + ", " + Xamarin.Essentials.DeviceInfo.VersionString + "\n\n";
                email += "2. App Information\n";
                email += AppInfo.Name + " " + AppInfo.VersionString + "\n\n";
                email += "3. Account Information\n";
                email += realm.GetOrMakeUser().Email + "\n\n";
                email += "4. BiomechEngine™ Information\n";

                if (preference == null)
                {
                    email += "Device not registered.";
                }
                else
                {
                    email += $@"{preference.DeviceName}, ModelNo:{preference.ModelNo}, Firmware:{preference.FirmwareVersion}, ";
                    // Calibration is judged only by HeadAngleAdjustment being non-null, the same
                    // rule OnActive uses for CalibrationLabel.
                    if (preference.HeadAngleAdjustment != null)
                    {
                        email += "Calibrated";
                    }
                    else
                    {
                        email += "Not calibrated";
                    }
                }
            }

            return email;
        }
        /// <summary>
        /// Refreshes every displayed value only when the tab becomes active; on deactivation it
        /// skips the refresh but still raises IsActiveChanged.
        /// </summary>
        void OnActive()
        {

            if (IsActive)
            {
                AppVersion = $@"SOUL FIT {AppInfo.VersionString}";

                // Resets the label to not calibrated before reading Realm, so a label left from an
                // earlier activation is cleared when the current record has no adjustment or no
                // record exists.
                CalibrationLabel = TextResource.SettingsTabPage_LabelCalibrationNotCalibrated;

                using (var realm = Realm.GetInstance())
                {
                    IsEmailVerified = realm.GetOrMakeUser().IsEmailVerified;
                    // Any() decides registration, while the next query fetches the first record to
                    // read its details; both run on the same Realm instance.
                    IsDeviceRegistered = realm.All<Preference>().Any();

                    var firstOrDefault = realm.All<Preference>().FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        IsCalibrationEnabled = firstOrDefault.FirmwareVersion >= 'C';
                        if (firstOrDefault.HeadAngleAdjustment != null)
                        {
                            CalibrationLabel = TextResource.SettingsTabPage_LabelCalibrationCalibrated;
                        }

                        // The display firmware name comes from HardwareInfo.FirmwareName, built
                        // from model number and firmware code, not from the raw firmware code.
                        var hardwareInfo = new HardwareInfo
                        {
                            ModelNo = firstOrDefault.ModelNo,
                            FirmwareCode = firstOrDefault.FirmwareVersion
                        };
                        FirmwareVersion = hardwareInfo.FirmwareName;
                        // Setting IsRfpBio through its property also raises change notification
                        // for IsShowingLedSetting.
                        IsRfpBio =  hardwareInfo.ModelNo == 100;                        
                    }
                }

                // Runs after the Realm instance is disposed, using only the plain values already
                // copied into IsEmailVerified and IsDeviceRegistered.
                if (IsEmailVerified)
                {
                    AccountVerifyLabel = null;
                }
                else
                {
                    AccountVerifyLabel = TextResource.SettingsTabPage_LabelAccountNotVerified;
                    AccountVerifyStatus = SettingsItemType.Error;
                }

                // Registration drives three properties together: the label text, the row status
                // and the sub-menu status, which become Disabled when no device is registered.
                if (IsDeviceRegistered)
                {
                    MyDeviceLabel = TextResource.Common_Registered;
                    MyDeviceStatus = SettingsItemType.Normal;
                    MyDeviceSubMenuStatus = SettingsItemType.Normal;
                }
                else
                {
                    MyDeviceLabel = TextResource.SettingsTabPage_LabelMyBiomechEngineNotRegistered;
                    MyDeviceStatus = SettingsItemType.Error;
                    MyDeviceSubMenuStatus = SettingsItemType.Disabled;
                }
            }
            // Raised on both activation and deactivation, after any refresh above has finished.
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }

    }
}
