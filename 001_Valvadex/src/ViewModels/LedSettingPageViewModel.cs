/*
 * Lets the user read and change the LED mode of the paired BLE device. The constructor builds a
 * BleDeviceConnection for the device GUID stored in the first Preference row and wires its events.
 * OnNavigatingTo shows a loading mask and connects, OnConnected asks for the LED state, and
 * OnLedState fills the picker and hides the mask. Choosing a different mode afterwards sends an
 * LED write, and a failed write triggers a new state read. SelectedLedModeIndex uses -1 as not yet
 * loaded, and _isDestroying stops alerts and polling once the page is left.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Valvadex.TextResources;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Valvadex.Services.Database;
using Valvadex.Services.Ble;
using Valvadex.Services.Ble.Enum;
using static Valvadex.Services.Ble.Led.Types;
using nexus.protocols.ble;
using Xamarin.Essentials;
using System.Timers;
using System.Linq;
using Realms;
using Valvadex.Core.Models.Domains;

namespace Valvadex.ViewModels
{
    public class LedSettingPageViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware, IConfirmNavigation
    {
        public LedSettingPageViewModel(INavigationService navigationService, IPageDialogService pageDialog, IUserDialogs userDialog, IBluetoothLowEnergyAdapter bleAdapter)
        {
            this._navigationService = navigationService;
            this._pageDialog = pageDialog;
            this._userDialog = userDialog;

            this._bleAdapter = bleAdapter;

            CloseModalCommand = new DelegateCommand(CloseModal);

            // Without a stored Preference, _connection stays null: OnNavigatingTo then takes the
            // failure path and CanNavigate always allows leaving. Guid.Parse throws if the stored
            // DeviceGuid is not a valid GUID.
            using (var realm = Realm.GetInstance())
            {
                var pref = realm.All<Preference>().FirstOrDefault();
                if (pref != null)
                {
                    _connection = new BleDeviceConnection(_bleAdapter, System.Guid.Parse(pref.DeviceGuid));

                    _connection.ConnectedEvent += OnConnected;
                    _connection.DisconnectedEvent += OnDisconnected;
                    _connection.LedStateEvent += OnLedState;
                    _connection.LedWriteEvent += OnLedWrite;
                }
            }
        }

        /// <summary>
        /// _isNavigating drops repeated close taps while GoBackAsync runs.
        /// </summary>
        private async void CloseModal()
        {
            if (_isNavigating) return;
            _isNavigating = true;

            var result = await _navigationService.GoBackAsync(null, true);

            _isNavigating = false;
        }

        #region -- Public property declarations --

        public DelegateCommand CloseModalCommand { get; }

        public bool IsCloseMenuVisible
        {
            get { return _isCloseMenuVisible; }
            set { SetProperty(ref _isCloseMenuVisible, value); }
        }

        /// <summary>
        /// Setting the same value does nothing. While the index is -1, a new value is stored
        /// without a write, so the first value from the device does not echo back. Example: going
        /// from -1 to AlwaysOn in OnLedState stores it silently, and then going from AlwaysOn to
        /// AlwaysOff from the picker calls OnSelectedModeIndexChanged and writes.
        /// </summary>
        public int SelectedLedModeIndex
        {
            get { return _selectedLedModeIndex; }
            set
            {
                if (_selectedLedModeIndex == value) return;

                // HACK 初回だけ読み込み時に SetSelect で値が入る際に通信しないように
                if (_selectedLedModeIndex == -1)
                {
                    SetProperty(ref _selectedLedModeIndex, value);
                    RaisePropertyChanged("SelectedLedModeString");
                }
                else SetProperty(ref _selectedLedModeIndex, value, OnSelectedModeIndexChanged);
            }
        }

        /// <summary>
        /// Shows " - " for -1 and for any index that is not one of the three modes.
        /// </summary>
        public string SelectedLedModeString
        {
            get
            {
                switch (SelectedLedModeIndex)
                {
                    case (int)Mode.AlwaysOn:
                        return TextResource.LedSettingPage_LabelModeTypeAlwaysOn;
                    case (int)Mode.AlwaysOff:
                        return TextResource.LedSettingPage_LabelModeTypeAlwaysOff;
                    case (int)Mode.OnRunning:
                        return TextResource.LedSettingPage_LabelModeTypeOnRunning;
                    default:
                        return " - ";
                }
            }
        }

        #endregion

        #region -- Private helpers --

        /// <summary>
        /// Writes only while connected, and an index outside the three modes, such as -1, matches
        /// no case and sends nothing. The three writes differ only in the mode; the effect and the
        /// two numeric arguments are the same.
        /// </summary>
        private void OnSelectedModeIndexChanged()
        {
            RaisePropertyChanged("SelectedLedModeString");

            if (_connection?.State == BleConnectionState.Connected)
            {
                switch (SelectedLedModeIndex)
                {
                    case (int)Mode.AlwaysOn:
                        _connection.SendLedWriteMessage(Mode.AlwaysOn, Effect.OnOff, 50, 0.5F);
                        break;
                    case (int)Mode.AlwaysOff:
                        _connection.SendLedWriteMessage(Mode.AlwaysOff, Effect.OnOff, 50, 0.5F);
                        break;
                    case (int)Mode.OnRunning:
                        _connection.SendLedWriteMessage(Mode.OnRunning, Effect.OnOff, 50, 0.5F);
                        break;
                }
            }
        }

        /// <summary>
        /// A false write result requests the current LED state again; its reply in OnLedState moves
        /// the selection to the mode the device reports.
        /// </summary>
        private void OnLedWrite(object sender, bool e)
        {
            if (e == false)
            {
                _connection.SendLedStateMessage();
            }
        }

        /// <summary>
        /// An unknown mode resets the index to -1, so the next value stored is again not written.
        /// The loading mask shown in OnNavigatingTo is hidden on every reply.
        /// </summary>
        private void OnLedState(object sender, Led.Types.Setting e)
        {
            switch (e.Mode)
            {
                case Mode.AlwaysOn:
                    SelectedLedModeIndex = (int)Mode.AlwaysOn;
                    break;
                case Mode.OnRunning:
                    SelectedLedModeIndex = (int)Mode.OnRunning;
                    break;
                case Mode.AlwaysOff:
                    SelectedLedModeIndex = (int)Mode.AlwaysOff;
                    break;
                default:
                    SelectedLedModeIndex = -1;
                    break;
            }

            _userDialog.HideLoading();
        }

        /// <summary>
        /// Ignored once the page is being left. Otherwise the alert and the back navigation are
        /// posted to the main thread, where UI calls are made.
        /// </summary>
        private void OnDisconnected(object sender, DisconnectResult e)
        {
            if (_isDestroying == false)
            {
                MainThread.BeginInvokeOnMainThread((async () =>
                {
                    await _pageDialog.DisplayAlertAsync(TextResource.Common_DialogBleTitle, TextResource.Common_DialogBleDeviceDisconnectedContent, TextResource.Common_DialogClose);
                    var result = await _navigationService.GoBackAsync(null, true);
                }));
            }
        }

        /// <summary>
        /// On iOS the state request is repeated every 2 seconds until an index other than -1
        /// arrives or the page is left. The loop rechecks both conditions after each delay, so it
        /// stops without sending one more request.
        /// </summary>
        private void OnConnected(object sender, ConnectResult e)
        {
            if (e == ConnectResult.Success)
            {
                _connection.SendLedStateMessage();
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        while (SelectedLedModeIndex == -1 && _isDestroying == false)
                        {
                            await Task.Delay(2000);
                            if (SelectedLedModeIndex != -1 || _isDestroying) break;
                            _connection.SendLedStateMessage();
                        }
                    });
                }
            }
            else
            {
                // On failure the alert and back navigation are queued on the main thread, while
                // the loading mask is hidden right away.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await _pageDialog.DisplayAlertAsync(TextResource.Common_ConnectionFailed, TextResource.Common_DialogLedBleDeviceRequiredContent, TextResource.Common_DialogClose);
                    var result = await _navigationService.GoBackAsync(null, true);
                });
                _userDialog.HideLoading();
            }
        }

        #endregion

        #region -- Overrides --

        /// <summary>
        /// _isDestroying is set before Dispose, so any disconnect raised during disposal shows no
        /// alert and the iOS polling loop ends.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            _isDestroying = true;
            _connection?.Dispose();
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // IsCloseMenuVisible is read only on a New navigation, and a missing or non-bool
            // parameter yields false.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                IsCloseMenuVisible = (parameters["IsCloseMenuVisible"] as bool?) ?? false;
            }

            // This reset goes through the setter. There -1 matches no mode and sends no write, and
            // if the index already was -1 the setter returns early, which is why both properties
            // are raised explicitly below.
            SelectedLedModeIndex = -1;

            RaisePropertyChanged("SelectedLedModeIndex");
            RaisePropertyChanged("SelectedLedModeString");
        }

        /// <summary>
        /// Runs before the page appears. With no connection it goes straight to the failure path of
        /// OnConnected, which shows the alert and goes back.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
        {
            if (_connection == null)
            {
                OnConnected(this, ConnectResult.ErrorOccured);
                return;
            }
            _userDialog.ShowLoading("", MaskType.Black);
            _connection.Connect(false);
        }

        /// <summary>
        /// Blocks leaving the page while a connection exists in any state other than Connected or
        /// Disconnected.
        /// </summary>
        public bool CanNavigate(INavigationParameters parameters)
        {
            return _connection == null || _connection.State == BleConnectionState.Connected || _connection.State == BleConnectionState.Disconnected;
        }

        #endregion
        #region -- Private declarations --

        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialog;
        private readonly IUserDialogs _userDialog;

        private readonly IBluetoothLowEnergyAdapter _bleAdapter;
        private readonly BleDeviceConnection _connection;

        private bool _isCloseMenuVisible;

        private bool _isDestroying = false;

        private bool _isNavigating;

        /// <summary>
        /// -1 means no LED mode has been loaded yet; see the setter of SelectedLedModeIndex.
        /// </summary>
        private int _selectedLedModeIndex = -1;

        #endregion
    }
}
