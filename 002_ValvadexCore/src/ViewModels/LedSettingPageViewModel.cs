/*
 * Lets the user read and change the LED settings of a Bluetooth LE device whose id is stored in
 * the first Preference record. LoadDataAsync builds a BleLedConnection, subscribes to its events
 * and waits up to 7 seconds for OnConnect to complete _taskCompletionSource. OnLedState copies the
 * device's reported setting into the bound properties, and Write sends them back. IsBusy and
 * IsWritable together gate Write: both are flipped when a write is sent and restored by
 * OnLedWrite. A failed connect, a disconnect, or a timeout on Android shows an alert and navigates
 * back; Destroy releases the wait and disposes the connection.
 */
using static Valvadex.Services.Ble.Led.Types;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Services.Ble.Enum;
using Valvadex.Core.Services.Ble.Impl;
using nexus.protocols.ble;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Mode = Valvadex.Services.Ble.Led.Types.Mode;
using Effect = Valvadex.Services.Ble.Led.Types.Effect;

namespace Valvadex.Core.ViewModels
{
    public class LedSettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        private readonly IBluetoothLowEnergyAdapter _bleAdapter;
        private readonly IPageDialogService _dialogService;
        private bool _isWritable;
        private int _modeIndex;
        private int _effectIndex;
        private int _brightness;
        private float _period;

        private BleLedConnection _connection;
        /// <summary>
        /// Completed with true on a successful connect or in Destroy, and with false on a failed
        /// connect or when the 7-second timer in LoadDataAsync fires; LoadDataAsync awaits it.
        /// </summary>
        private TaskCompletionSource<bool> _taskCompletionSource;

        public bool IsWritable
        {
            get { return _isWritable; }
            set { SetProperty(ref _isWritable, value); }
        }

        public int ModeIndex
        {
            get { return _modeIndex; }
            set { SetProperty(ref _modeIndex, value); }
        }

        public int EffectIndex
        {
            get { return _effectIndex; }
            set { SetProperty(ref _effectIndex, value); }
        }

        public int Brightness
        {
            get { return _brightness; }
            set { SetProperty(ref _brightness, value); }
        }

        public float Period
        {
            get { return _period; }
            set { SetProperty(ref _period, value); }
        }

        public DelegateCommand WriteCommand { get; private set; }

        public DelegateCommand NavigateToBackCommand { get; private set; }

        public LedSettingPageViewModel(INavigationService navigationService, IPageDialogService dialogService,
                                       IBluetoothLowEnergyAdapter bleAdapter)
            : base(navigationService)
        {
            _dialogService = dialogService;
            _bleAdapter = bleAdapter;
            IsWritable = false;
            // Stays busy until OnConnect runs, so Write does nothing before a connection result
            // arrives.
            IsBusy = true;
            // These defaults are shown until OnLedState reports the device's actual setting.
            ModeIndex = (int) Mode.AlwaysOff;
            EffectIndex = (int) Effect.None;
            Brightness = 0;
            Period = 0.5f;

            WriteCommand = new DelegateCommand(Write);
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
        }


        protected override async Task LoadDataAsync(BaseNavigationParam param)
        {
            await Task.Run(() =>
            {
                // Guid.Empty means no device is registered; Guid.Parse throws if the stored string
                // is not in a valid GUID format.
                Guid guid = Guid.Empty;
                using(Realm db = Realm.GetInstance())
                {
                    IsBusy = true;
                    var preference = db.All<Models.Domains.Preference>().FirstOrDefault();
                    if(preference != null && preference.DeviceGuid != null && preference.DeviceGuid.Trim().Length != 0)
                    {
                        guid = Guid.Parse(preference.DeviceGuid);
                    }
                }

                if(guid != Guid.Empty)
                {
                    // The connection is swapped atomically and the previous one is then disposed,
                    // so a reload replaces the connection rather than adding one; when no device
                    // is stored, any earlier _connection is left as it is.
                    BleLedConnection oldConnection = Interlocked.Exchange(ref _connection, new BleLedConnection(_bleAdapter, guid));
                    oldConnection?.Dispose();

                    BleLedConnection newConnection = _connection;

                    // The handlers are attached before Connect is called further down, so the
                    // connect result cannot arrive before they exist.
                    newConnection.ConnectedEvent += OnConnect;
                    newConnection.DisconnectedEvent += OnDisconnect;
                    newConnection.LedStateEvent += OnLedState;
                    newConnection.LedWriteEvent += OnLedWrite;
                }
            });

            // A fresh source is created for each load, before Connect is called, so OnConnect
            // completes the source this call awaits.
            Interlocked.Exchange(ref _taskCompletionSource, new TaskCompletionSource<bool>());

            var cancellationTokenSource = new CancellationTokenSource();
            // When the timer fires, the wait resolves to false; TrySetResult does nothing if
            // OnConnect or Destroy has already completed it.
            cancellationTokenSource.Token.Register(() =>
            {
                _taskCompletionSource.TrySetResult(false);
            }, false);

            // If no device GUID was ever stored, _connection is null, nothing connects, and only
            // the timeout ends the wait.
            _connection?.Connect();

            cancellationTokenSource.CancelAfter(7000);

            // Both conditions together separate a timeout from a failed connect. If OnConnect
            // fails after 2 s, the result is false but no cancellation has been requested, so only
            // OnConnect's own alert appears. If 7 s pass with no result, the token is cancelled
            // and this alert appears, on Android only.
            if(!await _taskCompletionSource.Task && cancellationTokenSource.IsCancellationRequested)
            {
                if(Device.RuntimePlatform == Device.Android)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _dialogService.DisplayAlertAsync(AppResources.AlertMessageBle,
                                                               AppResources.AlertMessageBleDeviceDisconnected,
                                                               AppResources.AlertMessageClose);
                        await GoBackAsync();
                    });
                }
            }
        }


        /// <summary>
        /// Acknowledges a completed write by undoing the busy and locked state set in Write, so the
        /// next Write is accepted.
        /// </summary>
        private void OnLedWrite(object sender, bool b)
        {
            IsBusy = false;
            IsWritable = true;
        }


        /// <summary>
        /// Maps the device's setting onto the bound properties; a mode or effect not listed in the
        /// switches below makes this handler throw ArgumentOutOfRangeException.
        /// </summary>
        private void OnLedState(object sender, Setting setting)
        {
            IsWritable = true;
            ModeIndex = GetLedModeIndex(setting.Mode);
            EffectIndex = GetLedEffectIndex(setting.Effect);
            Brightness = setting.Brightness;
            Period = setting.Period;
        }


        /// <summary>
        /// Blocks writes and, on the UI thread, shows an alert and leaves the page. It then
        /// detaches from the current connection so that a repeated disconnect event does not alert
        /// again.
        /// </summary>
        private void OnDisconnect(object sender, DisconnectResult disconnectResult)
        {
            IsWritable = false;

            Device.BeginInvokeOnMainThread(async () =>
            {
                await _dialogService.DisplayAlertAsync(AppResources.AlertMessageBle,
                                                       AppResources.AlertMessageBleDeviceDisconnected,
                                                       AppResources.AlertMessageClose);
                await GoBackAsync();
            });

            var connection = _connection;
            if(connection != null)
            {
                connection.DisconnectedEvent -= OnDisconnect;
            }
        }


        /// <summary>
        /// Resolves the pending wait in LoadDataAsync. IsBusy is cleared on both outcomes, but
        /// IsWritable is only enabled later, by OnLedState or OnLedWrite.
        /// </summary>
        private void OnConnect(object sender, ConnectResult connectResult)
        {
            if(connectResult != ConnectResult.Success)
            {
                _taskCompletionSource.TrySetResult(false);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _dialogService.DisplayAlertAsync(AppResources.AlertMessageBle,
                                                           AppResources.AlertMessageBleFailedToConnect,
                                                           AppResources.AlertMessageClose);
                    await GoBackAsync();
                });
            }
            else
            {
                _taskCompletionSource?.TrySetResult(true);
            }

            IsBusy = false;
        }


        public void Write()
        {
            // Ignored while a previous write is outstanding or before the device state is known;
            // flipping both flags here turns repeated taps into no-ops until OnLedWrite runs.
            if(!IsWritable || IsBusy) return;
            IsBusy = true;
            IsWritable = false;
            _connection.SendLedWriteMessage(GetLedMode(ModeIndex), GetLedEffect(EffectIndex), Brightness, Period);
        }


        public void NavigateToBack()
        {
            GoBackAsync();
        }


        /// <summary>
        /// Completing the source with true makes a LoadDataAsync that is still waiting skip its
        /// timeout alert. The connection is taken out atomically and OnDisconnect is detached
        /// first, so a disconnect raised from here on does not show the alert or navigate back from
        /// a destroyed page.
        /// </summary>
        public override void Destroy()
        {
            _taskCompletionSource?.TrySetResult(true);
            var connection = Interlocked.Exchange(ref _connection, null);
            if(connection != null)
            {
                connection.DisconnectedEvent -= OnDisconnect;
            }
            connection?.Dispose();
        }
    
        /// <summary>
        /// Converts a picker index to a Mode: 0 is AlwaysOff, 1 is AlwaysOn and 2 is OnRunning; any
        /// other index, such as -1 or 5, also yields OnRunning.
        /// </summary>
        public Mode GetLedMode(int index)
        {
            switch(index)
            {
                case 0:
                    return Mode.AlwaysOff;

                case 1:
                    return Mode.AlwaysOn;

                case 2:
                    return Mode.OnRunning;

                default:
                    return Mode.OnRunning;
            }
        }

        /// <summary>
        /// Converts a picker index to an Effect in the order None, OnOff, Pulse, Breathing; any
        /// index outside 0 to 3 falls back to None.
        /// </summary>
        public Effect GetLedEffect(int index)
        {
            switch(index)
            {
                case 0:
                    return Effect.None;

                case 1:
                    return Effect.OnOff;

                case 2:
                    return Effect.Pulse;

                case 3:
                    return Effect.Breathing;

                default:
                    return Effect.None;
            }
        }

        /// <summary>
        /// The inverse of GetLedMode for the three listed modes; unlike the index-to-mode
        /// direction, it has no fallback and throws for any other value.
        /// </summary>
        public int GetLedModeIndex(Mode mode)
        {
            switch(mode)
            {
                case Mode.AlwaysOff:
                    return 0;

                case Mode.AlwaysOn:
                    return 1;

                case Mode.OnRunning:
                    return 2;

                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        /// <summary>
        /// The inverse of GetLedEffect; it throws for any effect not listed, so a device that
        /// reports an unknown effect makes OnLedState throw.
        /// </summary>
        public int GetLedEffectIndex(Effect effect)
        {
            switch(effect)
            {
                case Effect.None:
                    return 0;

                case Effect.OnOff:
                    return 1;

                case Effect.Pulse:
                    return 2;

                case Effect.Breathing:
                    return 3;

                default:
                    throw new ArgumentOutOfRangeException(nameof(effect), effect, null);
            }
        }
    }
}
