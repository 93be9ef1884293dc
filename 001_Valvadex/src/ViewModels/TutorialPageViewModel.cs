/*
 * Drives the main tutorial as one integer State compared against TutorialState values; each
 * Expanding property is true only for the current step, and OnStateChanged re-announces all six on
 * every change. State moves forward through Next, back through a confirmed tap on an earlier step
 * title, which raises GoBackEvent, and forward again from results that modal firmware and
 * calibration pages return to OnNavigatedTo. OnNavigatingTo seeds the HealthKit and Strava toggles
 * and HardwareInfo from the platform and Realm, and on Android subscribes to OnResume until the
 * page is left. TutorialStartPageViewModel pushes TutorialPage to begin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Core.Models.Domains;
using Valvadex.Models;
using Valvadex.Models.Domains;
using Valvadex.Models.Domains.OAuth;
using Valvadex.Services.Database;
using Valvadex.Services.OAuth;
using Valvadex.Services.OAuth.Bean;
using Valvadex.Services.OAuth.Client;
using Valvadex.Services.Permissions;
using Valvadex.Services.Preferences;
using Valvadex.Services.Settings;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Valvadex.UIComponents.PopupPages;
using Newtonsoft.Json;
using nexus.protocols.ble;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class TutorialPageViewModel : BindableBase, INavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly ITextToSpeechSettingsService _textToSpeechSettingsService;
        private readonly ISettingsService _settingsService;
        private readonly IBluetoothLowEnergyAdapter _bleAdapter;
        private readonly IHealthKitPermission _healthKitPermissionService;
        private readonly StravaOAuthClient _stravaOAuthClient;

        /// <summary>
        /// Current step as an int; step indexes parsed from command parameters are compared with it
        /// and assigned to it directly.
        /// </summary>
        private int _state;
        private bool _isTtsPlaying;
        /// <summary>
        /// Busy flag shared only by GotoFirmwareUpdate and GotoCalibrate; the other navigation
        /// commands do not check it.
        /// </summary>
        private bool _isNavigating;
        private bool _connectHealthKit;
        private bool _connectedHealthKit;
        private bool _connectStrava;
        private bool _connectedStrava;
        private string _currentTtsEngine;
        private HardwareInfo _hardwareInfo;

        /// <summary>
        /// Raised after a confirmed backward jump, with the step that was active before the jump as
        /// its argument.
        /// </summary>
        public event EventHandler<int> GoBackEvent;
        
        public DelegateCommand<object> NextCommand { get; set; }
        public DelegateCommand<object> TappedCommand { get; set; }
        public DelegateCommand SettingsCommand { get; set; }
        public DelegateCommand LaterCommand { get; set; }
        public DelegateCommand ScanCommand { get; set; }
        public DelegateCommand FirmwareUpdateCommand { get; set; }
        public DelegateCommand TestTtsCommand { get; set; }
        public DelegateCommand ConnectAppleHealthCommand { get; set; }
        public DelegateCommand ConnectStravaCommand { get; set; }
        public DelegateCommand FinishCommand { get; set; }
        public DelegateCommand CalibrateCommand { get; set; }
        public DelegateCommand ShowTtsSettingsCommand { get; set; }
        
        public HardwareInfo HardwareInfo
        {
            get => _hardwareInfo;
            set => SetProperty(ref _hardwareInfo, value);
        }
        
        /// <summary>
        /// OnStateChanged runs only when the value actually changes; setting the current step again
        /// raises no notifications.
        /// </summary>
        public int State {
            get => _state;
            set {
                if (_state != value) {
                    SetProperty(ref _state, value, OnStateChanged);
                }
            }
        }
        public bool ConnectHealthKit {
            get => _connectHealthKit;
            set => SetProperty(ref _connectHealthKit, value);
        }
        
        public bool ConnectedHealthKit {
            get => _connectedHealthKit;
            set => SetProperty(ref _connectedHealthKit, value);
        }
        
        public bool ConnectStrava {
            get => _connectStrava;
            set => SetProperty(ref _connectStrava, value);
        }
        
        public bool ConnectedStrava {
            get => _connectedStrava;
            set => SetProperty(ref _connectedStrava, value);
        }
        
        public bool IsTtsPlaying {
            get => _isTtsPlaying;
            set => SetProperty(ref _isTtsPlaying, value);
        }
        
        public string CurrentTtsEngine {
            get => _currentTtsEngine;
            set => SetProperty(ref _currentTtsEngine, value);
        }
        
        // Tutorial expanded variables
        public bool PairingExpanding => State == (int) TutorialState.Paring;

        public bool RegisteringExpanding => State == (int) TutorialState.Registering;

        public bool UpdateFirmwareExpanding => State == (int) TutorialState.UpdateFirmware;
        
        public bool TtsExpanding => State == (int) TutorialState.Tts;

        public bool CalibrateExpanding => State == (int) TutorialState.Calibrate;

        public bool ConnectServiceExpanding => State == (int) TutorialState.ConnectService;
        
        public TutorialPageViewModel(
            INavigationService navigationService, 
            IHealthKitPermission healthKitPermissionService,
            IPageDialogService pageDialogService,
            ITextToSpeechSettingsService textToSpeechSettingsService,
            ISettingsService settingsService,
            IBluetoothLowEnergyAdapter bleAdapter
        ) {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _textToSpeechSettingsService = textToSpeechSettingsService;
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _bleAdapter = bleAdapter;
            _healthKitPermissionService = healthKitPermissionService;
            _stravaOAuthClient = StravaOAuthClient.GetInstance();
            _settingsService = settingsService;
            
            State = (int) TutorialState.Paring;
            _isNavigating = false;
            
            ScanCommand = new DelegateCommand(GotoScan);
            SettingsCommand = new DelegateCommand(ShowBluetoothSettings);
            CalibrateCommand = new DelegateCommand(GotoCalibrate);
            LaterCommand = new DelegateCommand(Later);
            FirmwareUpdateCommand = new DelegateCommand(GotoFirmwareUpdate);
            TestTtsCommand = new DelegateCommand(TestTts);
            ConnectAppleHealthCommand = new DelegateCommand(ConnectAppleHealth);
            ConnectStravaCommand = new DelegateCommand(ConnectStravaService);
            FinishCommand = new DelegateCommand(Finish);
            NextCommand = new DelegateCommand<object>(Next);
            TappedCommand = new DelegateCommand<object>(OnTitleTapped);
            ShowTtsSettingsCommand = new DelegateCommand(ShowTtsSettings);
            RefreshCurrentTtsEngine();
        }

        /// <summary>
        /// Android only; on other platforms CurrentTtsEngine stays null.
        /// </summary>
        private void RefreshCurrentTtsEngine() {
            if (Device.RuntimePlatform == Device.Android) {
                CurrentTtsEngine = _textToSpeechSettingsService.GetCurrentTtsEngine();
            }
        }

        /// <summary>
        /// Each Expanding property is computed from State, so all six must be re-raised for
        /// bindings to collapse the old step and expand the new one.
        /// </summary>
        private void OnStateChanged() {
            RaisePropertyChanged(nameof(PairingExpanding));
            RaisePropertyChanged(nameof(RegisteringExpanding));
            RaisePropertyChanged(nameof(UpdateFirmwareExpanding));
            RaisePropertyChanged(nameof(TtsExpanding));
            RaisePropertyChanged(nameof(CalibrateExpanding));
            RaisePropertyChanged(nameof(ConnectServiceExpanding));
        }
        
        /// <summary>
        /// obj must render as an integer step index. Only earlier steps react: tapping the current
        /// or a later title does nothing. Example: at State 3 a tap on "1" asks for confirmation,
        /// then sets State to 1 and raises GoBackEvent with 3.
        /// </summary>
        private async void OnTitleTapped(object obj) {
            var parameter = Int32.Parse(obj.ToString());
            
            if (parameter < State) {
                bool result = await _pageDialogService.DisplayAlertAsync(
                    TextResource.Common_DialogGoBackTutorialTitle,
                    TextResource.Common_DialogGoBackTutorialContent,
                    TextResource.Common_DialogContinue,
                    TextResource.Common_Cancel
                );

                if (result) {
                    var OldState = State;
                    State = parameter;
                    GoBackEvent?.Invoke(this, OldState);
                }
            }
        }

        /// <summary>
        /// The parameter is the index of the step being finished, so the next step is that index
        /// plus one. For example, "2" sets State to 3 whatever State was before.
        /// </summary>
        private void Next(object obj) {
            var result = Int32.Parse(obj.ToString());
            result = result + 1;
            State = result;
        }

        /// <summary>
        /// Later and Finish both just close the modal tutorial; neither changes State.
        /// </summary>
        private async void Later() {
            await _navigationService.GoBackAsync(useModalNavigation: true);
        }

        private async void Finish() {
            await _navigationService.GoBackAsync(useModalNavigation: true);
        }
        
        /// <summary>
        /// Acts as a toggle keyed on whether a UserStrava record exists: with one it offers to
        /// disconnect, without one it offers to connect. Without internet access both paths stop
        /// before any dialog.
        /// </summary>
        private async void ConnectStravaService() {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet) {
                _pageDialogService.ShowNetworkOffAlert();
                return;
            }

            using (var realm = Realm.GetInstance()) {
                UserStrava stravaInfo = realm.GetUserStrava();

                if (stravaInfo != null) {
                    bool disconnect = await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDisconnectStravaTitle, TextResource.Common_DialogDisconnectStravaContent, TextResource.Common_DialogDisconnect, TextResource.Common_Cancel);
                    // Disconnect
                    if (disconnect) {
                        var accessToken = stravaInfo.AccessToken;
                        var refreshToken = stravaInfo.RefreshToken;
                    
                        // Refresh old token if expired
                        if (_stravaOAuthClient.IsExpired(stravaInfo.ExpiresAt)) {
                            var newTokens = await _stravaOAuthClient.RefreshToken(refreshToken);
                            accessToken = newTokens.AccessToken;
                        }
                        
                        // Deauthorization uses the refreshed access token when the stored one had
                        // expired. Only after it completes are all stored UserStrava records
                        // deleted and the toggles flipped.
                        await _stravaOAuthClient.Deauthorizate(accessToken);
                        realm.Write(() => realm.RemoveAll<UserStrava>());
                        ConnectedStrava = false;
                        ConnectStrava = true;
                    }
                    // Returning here means cancelling the disconnect dialog never falls through to
                    // the connect dialog.
                    return;
                }
            }

            bool connect = await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogConnectStravaTitle, TextResource.Common_DialogConnectStravaContent, TextResource.Common_DialogConnect, TextResource.Common_Cancel);
            if (connect) {
                // Removing before adding keeps a single subscription of this handler even after
                // repeated taps; the authorization result arrives later through the Completed
                // event.
                _stravaOAuthClient.Completed -= OnStravaDataReceived;
                _stravaOAuthClient.Completed += OnStravaDataReceived;
                await _stravaOAuthClient.AuthorizeWithBrowser();
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so each connect attempt is handled once. The loading popup is
        /// pushed only after the connectivity check, so the early return needs no pop. Tokens from
        /// exchanging e.Uri replace any stored UserStrava in one write transaction. The toggles
        /// flip only if the exchange and write succeed, and the popup is popped on both outcomes.
        /// </summary>
        private async void OnStravaDataReceived(object sender, OAuthEventArgs e) {
            _stravaOAuthClient.Completed -= OnStravaDataReceived;

            await Task.Delay(1300);

            if (Connectivity.NetworkAccess != NetworkAccess.Internet) {
                _pageDialogService.ShowNetworkOffAlert();
                return;
            }
            
            await PopupNavigation.Instance.PushAsync(new ToastPopupPage("Loading", 2000), true);
            
            try {
                StravaOAuthToken tokens = await _stravaOAuthClient.ExchangeToken(e.Uri);
                using (var realm = Realm.GetInstance()) {
                    User user = realm.GetOrMakeUser();
                    realm.Write(() => {
                        realm.RemoveAll<UserStrava>();
                        user.Strava = new UserStrava() {
                            AccessToken = tokens.AccessToken,
                            RefreshToken = tokens.RefreshToken,
                            ExpiresAt = tokens.ExpiresAt
                        };
                    });
                }

                ConnectStrava = false;
                ConnectedStrava = true;
            } catch (Exception) {
            }
            
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Requests HealthKit access only when authorization has never been asked, awaiting the
        /// request on a thread-pool task. The toggles switch to connected only if at least one
        /// permission is authorized afterwards. Once the question has been asked, no new request is
        /// made here; a dialog with the permission text is shown instead.
        /// </summary>
        private async void ConnectAppleHealth() {
            if (_healthKitPermissionService.IsNeverAskedAuthorization()) {
                await Task.Run(async () => {
                    await _healthKitPermissionService.RequestHealthKitAuthorization();
                });
                
                if (_healthKitPermissionService.IsAnyPermissionAuthorized()) {
                    ConnectHealthKit  = false;
                    ConnectedHealthKit = true;
                }
            }
            else {
                string title = TextResource.Common_DialogPermissionAppleHealthTitle;
                string content = TextResource.Common_DialogPermissionAppleHealthContent;
                await _pageDialogService.DisplayAlertAsync(title, content, "OK");
            }
        }

        /// <summary>
        /// IsTtsPlaying blocks overlapping playback until SpeakAsync finishes.
        /// Tts_AlertBriefingGood must hold a non-empty JSON array of strings, and
        /// Random.Next(count) picks an index from 0 to count - 1.
        /// </summary>
        private async void TestTts() {
            if (IsTtsPlaying) return;
            
            var rand = new Random();
            var candidates = JsonConvert.DeserializeObject<List<string>>(TextResource.Tts_AlertBriefingGood);
            
            IsTtsPlaying = true;
            await TextToSpeech.SpeakAsync(candidates[rand.Next(candidates.Count)]);
            IsTtsPlaying = false;
        }

        /// <summary>
        /// The firmware page gets FromTutorial, plus IsUpToDate only when HardwareInfo is known and
        /// reports up to date. Its outcome comes back through FromFirmwarePage and firmwareSuccess
        /// in OnNavigatedTo.
        /// </summary>
        private async void GotoFirmwareUpdate() {
            if (_isNavigating) return;
            
            _isNavigating = true;

            var navigationParams = new NavigationParameters {
                {"FromTutorial", true}
            };
            
            if (HardwareInfo != null && HardwareInfo.IsUpToDate) {
                navigationParams.Add("IsUpToDate", true);
            }

            await _navigationService.NavigateAsync("FirmwareProgressPage",
                parameters: navigationParams, useModalNavigation: true);
            
            _isNavigating = false;
        }
        
        /// <summary>
        /// Requires the stored BLE adapter state to be Enabled; otherwise an alert is shown and the
        /// busy flag is reset before returning. The calibration page reports back through
        /// FromCalibratePage, calibrateSuccess and the dialog text keys.
        /// </summary>
        private async void GotoCalibrate() {
            if (_isNavigating) return;

            _isNavigating = true;

            if (PreferencesHelper.BleAdapterState != EnabledDisabledState.Enabled) {
                await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogBleTurnOnRequiredContent, null, TextResource.Common_DialogClose);
                _isNavigating = false;
                return;
            }
            
            var navigationParams = new NavigationParameters {
                {"FromTutorial", true}
            };

            await _navigationService.NavigateAsync("CalibrationOverlayPage",
                parameters: navigationParams, useModalNavigation: true);
            
            _isNavigating = false;
        }
        
        /// <summary>
        /// Pushed without modal navigation and without the busy flag; an exception from the
        /// navigation is caught, so the tap then has no visible effect.
        /// </summary>
        private async void GotoScan() {
            try {                
                await _navigationService.NavigateAsync("DeviceScanDialogPage");
            } catch (Exception) {
            }
        }

        private void ShowBluetoothSettings() {
            _settingsService.OpenBluetoothSettings();
        }
        private void ShowTtsSettings() {
            _textToSpeechSettingsService.OpenTtsSettings();
        }

        /// <summary>
        /// New mode means another page is being pushed over the tutorial, so the OnResume
        /// subscription is kept; any other mode, such as going back, removes it.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters) {
            if (parameters.GetNavigationMode() != NavigationMode.New) {
                MessagingCenter.Unsubscribe<Object>(this, "OnResume");
            }
        }
        
        /// <summary>
        /// The checks run in order against the current State, and each may advance it before the
        /// next check reads its Expanding flag. Missing keys or non-bool values count as false
        /// through the as bool? casts.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters) {
            if (RegisteringExpanding) {
                // 사용자 정보를 DB에 저장한 후 넘어오는 부분입니다. (State 값이 바뀌기 전에 체크)
                using (var realm = Realm.GetInstance()) {
                    Preference preference = realm.All<Preference>().FirstOrDefault();
                    if (preference != null) {
                        State += 1;
                    }
                }
            }

            bool fromFirmwarePage = (parameters["FromFirmwarePage"] as bool?) ?? false;
            // Example: on Android a successful update at UpdateFirmware advances one step; on iOS
            // it advances two, passing over the step right after. A failure offers Retry, which
            // reopens the firmware page.
            if (UpdateFirmwareExpanding && fromFirmwarePage) {
                bool success = (parameters["firmwareSuccess"] as bool?) ?? false;
                if (success) {
                    await Task.Delay(250);
                    if (Device.RuntimePlatform == Device.iOS) {
                        State += 2;
                    }
                    else {
                        State += 1;
                    }
                }
                else {
                    bool result = await _pageDialogService.DisplayAlertAsync(
                        TextResource.Common_DialogFirmwareUpdateFaileTitle,
                        TextResource.Common_DialogFirmwareUpdateFaileContent,
                        TextResource.Common_Retry, 
                        TextResource.Common_Cancel
                    );

                    if (result) {
                        GotoFirmwareUpdate();
                    }
                }
            }
            

            bool fromCalibratepage = (parameters["FromCalibratePage"] as bool?) ?? false;
            // Calibration success advances one step. Failure shows the title and content the
            // calibration page passed back, and Retry reopens that page.
            if (CalibrateExpanding && fromCalibratepage) {
                bool calibrationsuccess = (parameters["calibrateSuccess"] as bool?) ?? false;
                if (calibrationsuccess) {
                    await Task.Delay(250);
                    State += 1;
                }
                else {
                    string title = parameters["dialogTitle"] as string;
                    string content = parameters["dialogContent"] as string;

                    bool result = await _pageDialogService.DisplayAlertAsync(title, content, TextResource.Common_Retry, TextResource.Common_Cancel);
                    if (result) {
                        GotoCalibrate();
                    }
                }
            }
        }

        /// <summary>
        /// Android: a New navigation subscribes to OnResume so CurrentTtsEngine is re-read when the
        /// app resumes, and both HealthKit toggles are cleared. iOS: the toggles follow whether any
        /// HealthKit permission is authorized.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters) {
            if (Device.RuntimePlatform == Device.Android && parameters.GetNavigationMode() == NavigationMode.New) {
                MessagingCenter.Subscribe<Object>(this, "OnResume", _ => {
                    RefreshCurrentTtsEngine();
                });

                ConnectHealthKit = false;
                ConnectedHealthKit = false;
            }

            if (Device.RuntimePlatform == Device.iOS) {
                if (_healthKitPermissionService.IsAnyPermissionAuthorized()) {
                    ConnectedHealthKit = true;
                    ConnectHealthKit = false;
                }
                else {
                    ConnectedHealthKit = false;
                    ConnectHealthKit = true;
                }
            }
                
            // Strava counts as connected only when a stored record has an access token.
            // HardwareInfo is rebuilt from the first Preference's model number and firmware
            // version, or is null if there is none. A Realm exception skips the rest, leaving
            // earlier values in place.
            try {
                using (var realm = Realm.GetInstance()) {
                    var userStrava = realm.GetUserStrava();
                    if (userStrava?.AccessToken != null) {
                        ConnectStrava = false;
                        ConnectedStrava = true;
                    }
                    else {
                        ConnectedStrava = false;
                        ConnectStrava = true;
                    }
                
                    var preference = realm.All<Preference>().FirstOrDefault();
                    HardwareInfo = preference != null
                        ? new HardwareInfo {
                            ModelNo = preference.ModelNo,
                            FirmwareCode = preference.FirmwareVersion
                        }
                        : null;
                }
            }
            catch (Exception) {
            }
        }
    }

    /// <summary>
    /// Entry page of the tutorial. Continue pushes TutorialPage inside the current navigation
    /// stack, Skip closes the modal tutorial after confirmation, and one busy flag covers both.
    /// </summary>
    public class TutorialStartPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;

        private bool _isOnNavigating;

        public DelegateCommand SkipCommand { get; set; }
        public DelegateCommand ContinueCommand { get; set; }

        public TutorialStartPageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialogService
        ) {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            SkipCommand = new DelegateCommand(Skip);
            ContinueCommand = new DelegateCommand(NavigateToTutorialPage);
        }

        private async void Skip() {
            if (_isOnNavigating) return;
            
            var isConfirmedSkip = await _pageDialogService.ShowTutorialSkipAlert();
            if (!isConfirmedSkip) return;

            _isOnNavigating = true;
            await _navigationService.GoBackAsync(useModalNavigation: true);
            _isOnNavigating = false;
        }

        private async void NavigateToTutorialPage() {
            if (_isOnNavigating) return;

            _isOnNavigating = true;
            await _navigationService.NavigateAsync("TutorialPage");
            _isOnNavigating = false;
        }
    }
}
