/*
 * Backs the device screen by building RegisteredDevice from the first Preference record in the
 * local Realm database, or a placeholder with an empty Guid when none exists. The computed
 * properties (registration, calibration availability, LED visibility, image) all derive from that
 * one device object. Commands open other pages, delete the stored preference after a confirmation
 * dialog, or close the modal. Every command handler shares the _isBlocking flag, which starts true
 * and is first cleared in OnNavigatedTo, so OnNavigatingTo fills the device, OnNavigatedTo
 * unlocks, and only then do taps run, one handler at a time.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BranoLia;
using BranoLia.Bean.Pair;
using BranoLia.Support;
using Valvadex.Models;
using Valvadex.TextResources;
using Valvadex.UIComponentsViewModels;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Realms.Sync;
using Xamarin.Forms;
using Acr.UserDialogs;

namespace Valvadex.ViewModels
{
    /// <summary>
    /// マイデバイス画面のViewModel
    /// </summary>
    public class MyDevicePageViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// 連打防止フラグ
        /// </summary>
        private bool _isBlocking = true;

        /// <summary>
        /// 登録済み機器
        /// </summary>
        private ScannedDevice _registeredDevice;

        /// <summary>
        /// 登録済み機器を保有している場合Trueを返却します。
        /// </summary>
        public bool HasRegisteredDevice => RegisteredDevice != null && RegisteredDevice.DeviceId != Guid.Empty;

        /// <summary>
        /// キャリブレーション設定が可能ならTrueを返却します。
        /// </summary>
        public bool IsCalibrationEnabled => RegisteredDevice?.HardwareInfo?.FirmwareCode >= 67;

        /// <summary>
        /// 搭載LED設定の表示可否状態を返却します。
        /// </summary>
        public bool IsShowingLedSetting => RegisteredDevice?.HardwareInfo?.ModelNo == 100;

        /// <summary>
        /// ライフログ計測中のヘッド装置(一つ)
        /// </summary>
        public ScannedDevice RegisteredDevice
        {
            get => _registeredDevice;
            set
            {
                // The setter does not compare old and new values, so every assignment raises
                // notifications, even when the same object is assigned again.
                _registeredDevice = value;
                RaisePropertyChanged();

                // These four properties have no setters and are computed from RegisteredDevice, so
                // bindings only re-read them when this setter raises them; a new derived property
                // must be raised here too. For a device without HardwareInfo the lifted
                // comparisons give false.
                RaisePropertyChanged(nameof(HasRegisteredDevice));
                RaisePropertyChanged(nameof(IsCalibrationEnabled));
                RaisePropertyChanged(nameof(IsShowingLedSetting));
                RaisePropertyChanged(nameof(RegisteredDeviceImageSource));
            }
        }

        /// <summary>
        /// 商品品番に応じて商品画像のパスを返却します。
        /// </summary>
        public ImageSource RegisteredDeviceImageSource
        {
            get
            {
                // ModelNo is null for a null device or the placeholder, which has no HardwareInfo,
                // so that case reaches default. A stored device always has a ModelNo between 100
                // and 255 after OnNavigatingTo clamps it.
                switch (RegisteredDevice?.HardwareInfo?.ModelNo)
                {
                    case 100:
                        return ImageSource.FromFile("model_soul_rfp_bio");

                    case 101:
                        return ImageSource.FromFile("model_jvc_ha_et870bv");

                    // Any ModelNo other than the two listed cases, e.g. 150, also falls here.
                    default:
                        return ImageSource.FromFile("add_device");
                }
            }
        }

        /// <summary>
        /// キャリブレーション状態
        /// </summary>
        private bool _isCalibrated;

        /// <summary>
        /// キャリブレーション状態を取得、または設定します。
        /// </summary>
        public bool IsCalibrated
        {
            get => _isCalibrated;
            // SetProperty raises PropertyChanged only when the value actually changes.
            set => SetProperty(ref _isCalibrated, value);
        }

        /// <summary>
        /// 閉じるメニューの表示状態
        /// </summary>
        private bool _isCloseMenuVisible;

        /// <summary>
        /// 閉じるメニューの表示状態を取得、または設定します。
        /// </summary>
        public bool IsCloseMenuVisible
        {
            get => _isCloseMenuVisible;
            set => SetProperty(ref _isCloseMenuVisible, value);
        }

        /// <summary>
        /// ナビゲーションサービス
        /// </summary>
        private readonly INavigationService _navigationService;

        /// <summary>
        /// 画面ダイアログサービス
        /// </summary>
        private readonly IPageDialogService _pageDialogService;

        /// <summary>
        /// 機器検索ページを開くコマンド
        /// </summary>
        public DelegateCommand OpenDeviceScanDialogCommand { get; }

        /// <summary>
        /// 登録済み機器を削除するコマンド
        /// </summary>
        public DelegateCommand DeleteDeviceCommand { get; }

        /// <summary>
        /// 使い方ページを開くコマンド
        /// </summary>
        public DelegateCommand OpenTutorialPageCommand { get; }

        /// <summary>
        /// ファームウェア更新ページを開くコマンド
        /// </summary>
        public DelegateCommand OpenFirmwareUpdatePageCommand { get; }

        /// <summary>
        /// キャリブレーションページを開くコマンド
        /// </summary>
        public DelegateCommand OpenCalibrationPageCommand { get; }
        
        /// <summary>
        /// 搭載LED設定ページを開くコマンド
        /// </summary>
        public DelegateCommand OpenLedSettingPageCommand { get; }

        /// <summary>
        /// TTSテストページを開くコマンド
        /// </summary>
        public DelegateCommand OpenTtsTestPageCommand { get; }

        /// <summary>
        /// モーダルを閉じるコマンド
        /// </summary>
        public DelegateCommand CloseModalCommand { get; }

        #region Constructor of MyDevicePageViewModel

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        /// <param name="pageDialogService">ページダイアログサービス</param>
        public MyDevicePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            // The commands have no canExecute delegate, so they never report themselves disabled;
            // repeated taps are filtered inside each handler by _isBlocking instead.
            OpenDeviceScanDialogCommand = new DelegateCommand(OpenDeviceScanDialog);
            DeleteDeviceCommand = new DelegateCommand(DeleteDevice);
            OpenTutorialPageCommand = new DelegateCommand(OpenTutorialPage);
            OpenFirmwareUpdatePageCommand = new DelegateCommand(OpenFirmwareUpdatePage);
            OpenCalibrationPageCommand = new DelegateCommand(OpenCalibrationPage);
            OpenLedSettingPageCommand = new DelegateCommand(OpenLedSettingPage);
            OpenTtsTestPageCommand = new DelegateCommand(OpenTtsTestPage);
            CloseModalCommand = new DelegateCommand(CloseModal);
        }

        #endregion

        /// <summary>
        /// 機器検索ページを開きます。
        /// </summary>
        private async void OpenDeviceScanDialog()
        {
            // Returns silently while another handler is running or before OnNavigatedTo has
            // cleared the initial true value.
            if (_isBlocking)
                return;

            try
            {
                _isBlocking = true;

                // With a registered device nothing is navigated; scanning only proceeds while the
                // placeholder with an empty Guid is shown.
                if (!HasRegisteredDevice)
                {
                    // Navigates by page name alone, without the RootNavigationPage prefix or
                    // parameters used by the tutorial, firmware, calibration and LED handlers.
                    var result = await _navigationService.NavigateAsync(nameof(PageNames.DeviceScanDialogPage));

                    if (!result.Success)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when navigation throws, so the screen does not stay locked.
                _isBlocking = false;
            }
        }

        /// <summary>
        /// 登録済みデバイスを削除する
        /// </summary>
        private async void DeleteDevice()
        {
            // The placeholder check matters because RegisteredDevice.DeviceId is read further
            // down.
            if (_isBlocking || !HasRegisteredDevice)
                return;

            try
            {
                _isBlocking = true;

                // Returns true only when the Common_Delete button is chosen; cancel leaves all
                // stored data unchanged.
                var isDeleteButtonTapped = await _pageDialogService.DisplayAlertAsync(
                    TextResource.MyDevicePage_LabelDeleteDeviceTitle,
                    TextResource.MyDevicePage_LabelDeleteDeviceContent,
                    TextResource.Common_Delete,
                    TextResource.Common_Cancel);

                if (isDeleteButtonTapped)
                {
                    // The loading indicator stays up until both the Realm write and the
                    // placeholder assignment finish, then both usings dispose.
                    using (UserDialogs.Instance.Loading(""))
                    using (var realm = Realm.GetInstance())
                    {
                        Guid uuid = RegisteredDevice.DeviceId;

                        await realm.WriteAsync(realm1 =>
                        {
                            // Removes every Preference object, not only one matching the device
                            // id; since OnNavigatingTo reads just the first Preference, the next
                            // visit also shows the placeholder.
                            realm1.RemoveAll<Core.Models.Domains.Preference>();
                        });

                        // Assigning a placeholder with an empty Guid makes HasRegisteredDevice
                        // false and, through the setter, refreshes the screen at once without
                        // navigating again.
                        RegisteredDevice = new ScannedDevice(Guid.Empty)
                        {
                            DisplayName = TextResource.MyDevicePage_LabelNoDevice
                        };
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                _isBlocking = false;
            }
        }

        /// <summary>
        /// デバイスをサーバーから削除する
        /// </summary>
        /// <param name="targetDeviceUuid"></param>
        /// <returns></returns>
        private async Task DeleteDeviceFromServer(string targetDeviceUuid)
        {
            // Task.Run with an async lambda returns a task that completes only after the inner
            // HTTP calls finish; exceptions from them are caught inside, so the awaited task does
            // not fault from them.
            await Task.Run(async () =>
            {
                try
                {
                    using (var api = new HttpManager())
                    {
                        var serverRegisteredDevices = await api.GetAllDevice();

                        // Deletes only when a server entry has exactly this UUID string; an id
                        // unknown to the server causes no delete call.
                        if (serverRegisteredDevices.Any(beanDevice => beanDevice.UUID == targetDeviceUuid))
                        {
                            await api.DeleteDevice(targetDeviceUuid);
                        }
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// チュートリアルページを開きます。
        /// </summary>
        private async void OpenTutorialPage()
        {
            if (_isBlocking)
                return;

            // There is no catch here, so finally only guarantees the flag reset; an exception
            // still leaves this async void method.
            try
            {
                _isBlocking = true;

                // Sends IsCloseMenuVisible as true, the same key this class reads in its own
                // OnNavigatedTo.
                var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(PageNames.TutorialPage)}", new NavigationParameters
                {
                    { "IsCloseMenuVisible", true }
                });

                if (!result.Success)
                {
                }
            }
            finally
            {
                _isBlocking = false;
            }
        }

        /// <summary>
        /// ファームウェア更新ページを開きます。
        /// </summary>
        private async void OpenFirmwareUpdatePage()
        {
            if (_isBlocking)
                return;

            try
            {
                _isBlocking = true;

                var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(PageNames.FirmwareUpdatePage)}", new NavigationParameters
                {
                    { "IsCloseMenuVisible", true }
                });

                if (!result.Success)
                {
                }
            }
            finally
            {
                _isBlocking = false;
            }
        }

        /// <summary>
        /// キャリブレーションページを開きます。
        /// </summary>
        private async void OpenCalibrationPage()
        {
            if (_isBlocking)
                return;

            try
            {
                _isBlocking = true;

                var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(PageNames.CalibrationPage)}", new NavigationParameters
                {
                    { "IsCloseMenuVisible", true }
                });

                if (!result.Success)
                {
                }
            }
            finally
            {
                _isBlocking = false;
            }
        }

        /// <summary>
        /// 搭載LED設定ページを開きます。
        /// </summary>
        private async void OpenLedSettingPage()
        {
            if (_isBlocking)
                return;

            try
            {
                _isBlocking = true;

                // Same pattern as the other page handlers; the result is not inspected.
                var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(PageNames.LedSettingPage)}", new NavigationParameters
                {
                    { "IsCloseMenuVisible", true }
                });
            }
            finally
            {
                _isBlocking = false;
            }
        }

        /// <summary>
        /// TTSテストページを開きます。
        /// </summary>
        private async void OpenTtsTestPage()
        {
            if (_isBlocking)
                return;

            try
            {
                _isBlocking = true;

                // Navigates by name only with no parameters.
                var result = await _navigationService.NavigateAsync(nameof(PageNames.TtsTestPage));

                if (!result.Success)
                {
                }
            }
            finally
            {
                _isBlocking = false;
            }
        }

        /// <summary>
        /// モーダルを閉じます。
        /// </summary>
        private async void CloseModal()
        {
            if (_isBlocking)
                return;

            _isBlocking = true;
            // Passes no parameters, and the true argument asks Prism to go back using modal
            // navigation. The flag is reset only after this await returns normally.
            await _navigationService.GoBackAsync(null, true);
            _isBlocking = false;
        }

        #region Interface INavigationAware

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Runs before the page is shown, so bindings see the stored device when it appears.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
        {
            using (var realm = Realm.GetInstance())
            {
                // Only the first Preference is used; when none exists a placeholder with an empty
                // Guid and the no-device label is shown.
                var preference = realm.All<Core.Models.Domains.Preference>().FirstOrDefault();

                if (preference == null)
                {
                    RegisteredDevice = new ScannedDevice(Guid.Empty)
                    {
                        DisplayName = TextResource.MyDevicePage_LabelNoDevice
                    };
                }
                else
                {
                    // Stored values are clamped: a FirmwareVersion outside 'A' to 'Z' becomes 'A',
                    // and a ModelNo outside 100 to 255 becomes 100, e.g. a stored 0 becomes 100,
                    // so IsShowingLedSetting turns true and the first model image is used.
                    RegisteredDevice = new ScannedDevice(new Guid(preference.DeviceGuid))
                    {
                        DisplayName = preference.DeviceName,
                        IsRegistered = false,
                        HardwareInfo = new HardwareInfo
                        {
                            FirmwareCode = (preference.FirmwareVersion >= 'A' && preference.FirmwareVersion <= 'Z') ? preference.FirmwareVersion : 'A',
                            ModelNo = (preference.ModelNo >= 100 && preference.ModelNo <= 255) ? preference.ModelNo : 100
                        }
                    };

                    // IsCalibrated is only assigned in this branch; the placeholder branch keeps
                    // whatever value it had.
                    IsCalibrated = preference.HeadAngleAdjustment != null;
                }
            }
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // The close menu flag is only read on a fresh navigation; on back navigation the
            // earlier value stays. A missing or non-bool value makes the as-cast null, so the menu
            // stays hidden.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                IsCloseMenuVisible = (parameters["IsCloseMenuVisible"] as bool?) ?? false;
            }

            // First point where commands start responding, since _isBlocking is initialised to
            // true.
            _isBlocking = false;
        }

        #endregion
    }
}
