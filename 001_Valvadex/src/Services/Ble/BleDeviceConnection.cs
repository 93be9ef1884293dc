/*
 * Keeps one Bluetooth LE link to a device chosen by GUID and exchanges length-delimited protobuf
 * Message values with it over a UART-style service. Outgoing messages are written to the TX
 * characteristic, and notifications from the RX characteristic are appended to a buffer that is
 * parsed into messages. Connect scans briefly, connects with a polled timeout, stores the device
 * address in the Realm preference, subscribes to link state and notifications, and can then send a
 * start request. A start waits on a shared completion source that either a Start response or a
 * timer resolves, and a failed start disconnects. The State property controls which calls do
 * anything: Connect works only from Disconnected, and sending and a real disconnect only from
 * Connected.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;

using Realms;

using nexus.protocols.ble;
using nexus.protocols.ble.scan;

using Valvadex.Services.Preferences;
using Valvadex.Services.Ble.Enum;
using Valvadex.Support.Format;

using Google.Protobuf;

namespace Valvadex.Services.Ble
{
    public class BleDeviceConnection : IBleDeviceConnection, IDisposable
    {
        /// <summary>
        /// Milliseconds that Connect's polling loop waits before it cancels the connection attempt.
        /// </summary>
        public const int ConnectTimeout = 10 * 1000;
        /// <summary>
        /// Milliseconds that SendStartMessage waits for a Start response before treating the start
        /// as failed.
        /// </summary>
        public const int StartTimeout = 2 * 1000;

        /// <summary>
        /// Goes Disconnected, Connecting, Connected, Disconnecting and back to Disconnected, and
        /// Connect, SendMessage and Disconnect each check it first.
        /// </summary>
        public BleConnectionState State { get; protected set; }

        public bool Initialized { get; protected set; }

        public event EventHandler<StartResult> StartEvent;
        public event EventHandler<ConnectResult> ConnectedEvent;
        public event EventHandler<DisconnectResult> DisconnectedEvent;
        public event EventHandler<Battery.Types.BatteryStatus> BatteryEvent;
        public event EventHandler<Behavior.Types.RunningMetric> MetricEvent;
        public event EventHandler<Calibration.Types.Response> CalibrationEvent;
        public event EventHandler<Led.Types.Setting> LedStateEvent;
        /// <summary>
        /// Raised with true when the device confirms an LED write and false when it rejects one.
        /// </summary>
        public event EventHandler<bool> LedWriteEvent;

        /// <summary>
        /// Service holding the TX characteristic that writes go to and the RX characteristic whose
        /// notifications carry incoming messages.
        /// </summary>
        private const string UartId = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E";
        private const string TxId = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E";
        private const string RxId = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E";
        private const string CccdId = "00002902-0000-1000-8000-00805f9b34fb";

        private readonly IBluetoothLowEnergyAdapter _adapter;
        private readonly Guid _deviceGuid;
        /// <summary>
        /// Sent as TriggerOffset in every start request.
        /// </summary>
        private readonly int _stepCountOffset;
        /// <summary>
        /// Sent as Height in every start request.
        /// </summary>
        private readonly float _height;

        private IBleGattServerConnection _connection;
        private IDisposable _notificationDisposable;

        /// <summary>
        /// Holds every byte received on the current connection, with its position at the end of the
        /// data so that each new notification is appended; Connect replaces it.
        /// </summary>
        private MemoryStream _memoryStream;
        /// <summary>
        /// Offset in _memoryStream where the next unparsed message starts; it lags behind the end
        /// while a message is only partly received.
        /// </summary>
        private long _lastReadPosition = 0;

        /// <summary>
        /// Non-null only while a start request waits for its answer; HandleMessage and the timeout
        /// both complete it.
        /// </summary>
        private TaskCompletionSource<bool> _startingTaskCompletionSource = null;

        private Action<Action> _runOnMainThread;

        #region - Public methods -

        /// <summary>
        /// Fixes the step offset at 80 and reads the height from the first stored User, falling
        /// back to the default height when there is none.
        /// </summary>
        public BleDeviceConnection(IBluetoothLowEnergyAdapter adapter, Guid deviceGuid)
        {
            _adapter = adapter;
            _deviceGuid = deviceGuid;

            _stepCountOffset = 80;
            using (var realm = Realm.GetInstance())
            {
                var user = realm.All<Core.Models.Domains.User>().FirstOrDefault();
                _height = (float)(user?.Height ?? Core.Models.Domains.User.DEFAULT_HEIGHT);
            }

            _memoryStream = null;
            _connection = null;
            _notificationDisposable = null;

            State = BleConnectionState.Disconnected;
        }

        /// <summary>
        /// Takes the step offset and height from the caller and does not open Realm.
        /// </summary>
        public BleDeviceConnection(IBluetoothLowEnergyAdapter adapter, Guid deviceGuid, Int32 stepCountOffset, Single height, Action<Action> runOnMainThread)
        {
            _adapter = adapter;
            _deviceGuid = deviceGuid;

            _stepCountOffset = stepCountOffset;
            _height = height;

            _runOnMainThread = runOnMainThread;

            _memoryStream = null;
            _connection = null;
            _notificationDisposable = null;

            State = BleConnectionState.Disconnected;
        }

        /// <summary>
        /// Reports every outcome through ConnectedEvent instead of a return value, so callers must
        /// subscribe before calling.
        /// </summary>
        public async void Connect(bool autoStart)
        {
            if (PreferencesHelper.BleAdapterState != EnabledDisabledState.Enabled)
            {
                ConnectedEvent?.Invoke(this, ConnectResult.AdapterDisabled);
                return;
            }
            if (State != BleConnectionState.Disconnected)
            {
                ConnectedEvent?.Invoke(this, ConnectResult.ErrorOccured);
                return;
            }
            if (_connection != null)
            {
                Disconnect();
            }

            // Runs an 800 ms low-latency scan before connecting; its callback only reads each
            // advertisement and keeps nothing.
            await _adapter.ScanForBroadcasts(new ScanSettings
            {
                Mode = ScanMode.LowLatency,
                IgnoreRepeatBroadcasts = false
            },
                                             (item) => { var _ = item.Advertisement; },
                                             TimeSpan.FromMilliseconds(800));

            State = BleConnectionState.Connecting;
            using (var cts = new CancellationTokenSource())
            {
                await Task.Delay(500);

                var connectionTask = _adapter.ConnectToDevice(_deviceGuid, cts.Token);
                var startTime = DateTime.Now;
                // Polls every 200 ms instead of awaiting, so the timeout is checked only after
                // each delay and an attempt can run up to about 10200 ms before it is cancelled.
                while (!connectionTask.IsCompleted && !connectionTask.IsCanceled)
                {
                    await Task.Delay(200);

                    if (DateTime.Now.Subtract(startTime) > TimeSpan.FromMilliseconds(ConnectTimeout))
                    {
                        cts.Cancel();
                        break;
                    }
                }

                // Only a completed task goes on; a cancelled, faulted or still-running attempt is
                // reported as NoNearbyDevice.
                if (connectionTask.Status == TaskStatus.RanToCompletion)
                {
                    var connectionRequest = connectionTask.Result;

                    await Task.Delay(500);

                    if (connectionRequest.IsSuccessful())
                    {
                        _connection = connectionRequest.GattServer;
                        // Saves the formatted device address into the stored Preference; any
                        // failure rolls the write back, and the connection carries on.
                        using (var realm = Realm.GetInstance())
                        using (var transaction = realm.BeginWrite())
                        {
                            try
                            {
                                var preference = realm.All<Core.Models.Domains.Preference>().First();
                                if (preference == null)
                                {
                                    throw new Exception("No preference.");
                                }

                                preference.DeviceAddress = Formatter.FormatMacAddress(connectionRequest.GattServer.Address);

                                // Passing true updates the existing object with the same primary
                                // key instead of adding a second one.
                                realm.Add(preference, true);

                                transaction.Commit();
                            }
                            catch (Exception ex)
                            {
                                transaction.Rollback();
                            }
                        }

                        // Calls Disconnect when the link drops, which then raises
                        // DisconnectedEvent.
                        _connection
                            ?
                            .Subscribe(state =>
                            {
                                if (state == ConnectionState.Disconnected)
                                {
                                    Disconnect();
                                }
                            });

                        // Gives each connection a fresh buffer and resets the read offset to its
                        // start, so bytes from an earlier connection are never parsed.
                        MemoryStream oldMemoryStream = Interlocked.Exchange(ref _memoryStream, new MemoryStream(1024));
                        oldMemoryStream?.Dispose();
                        _lastReadPosition = _memoryStream.Position;

                        // Each RX notification goes to OnNotifyPackets; the returned handle is
                        // disposed in Disconnect to stop them.
                        _notificationDisposable = _connection
                                                    ?.NotifyCharacteristicValue(Guid.Parse(UartId),
                                                                                Guid.Parse(RxId),
                                                                                OnNotifyPackets,
                                                                                null);
                        // Set before ConnectedEvent fires so that handlers and the auto start can
                        // send at once, since SendMessage needs Connected.
                        State = BleConnectionState.Connected;

                        // Raises the event on a thread-pool thread.
                        await Task.Run(() => { ConnectedEvent?.Invoke(this, ConnectResult.Success); });

                        await Task.Delay(100);

                        if (autoStart)
                        {
                            SendStartMessage();
                        }
                    }
                    else
                    {
                        // A timed-out connection maps to DeviceConnectionFailed and any other
                        // failure to ErrorOccured.
                        ConnectedEvent?.Invoke(this, connectionRequest.ConnectionResult == ConnectionResult.TimedOut ?
                                                     ConnectResult.DeviceConnectionFailed :
                                                     ConnectResult.ErrorOccured);
                        State = BleConnectionState.Disconnected;
                    }
                }
                else
                {
                    ConnectedEvent?.Invoke(this, ConnectResult.NoNearbyDevice);
                    State = BleConnectionState.Disconnected;
                }
            }
        }

        /// <summary>
        /// Appends the packet, then parses complete messages from _lastReadPosition until it
        /// reaches the end. A partial message makes the parser throw, and the catch puts the
        /// position back at the end while the read offset stays at the start of that message. For
        /// example, if 20 bytes hold a 12-byte message and 8 bytes of the next one, the offset
        /// moves to 12, the second parse fails, and the next packet is appended at 20 so parsing
        /// resumes at 12.
        /// </summary>
        private async void OnNotifyPackets(byte[] values)
        {
            await _memoryStream.WriteAsync(values, 0, values.Length);

            var currentPosition = _memoryStream.Position;

            try
            {
                while (_lastReadPosition < currentPosition)
                {
                    _memoryStream.Position = _lastReadPosition;

                    var message = Message.Parser.ParseDelimitedFrom(_memoryStream);

                    HandleMessage(message);

                    _lastReadPosition = _memoryStream.Position;
                }
                // Puts the position back at the end so the next write appends instead of
                // overwriting.
                _memoryStream.Position = currentPosition;
            }
            catch (Exception ex)
            {
                _memoryStream.Position = currentPosition;
            }
        }

        /// <summary>
        /// When not Connected it only raises ErrorOccured and forces Disconnected. Otherwise it
        /// closes the link and stops notifications, then raises Explicit, also when it was called
        /// for a dropped link or a Finish response.
        /// </summary>
        public async void Disconnect()
        {
            if (State != BleConnectionState.Connected)
            {
                DisconnectedEvent?.Invoke(this, DisconnectResult.ErrorOccured);
                State = BleConnectionState.Disconnected;
                return;
            }
            State = BleConnectionState.Disconnecting;

            // The exchange hands the old connection to one caller only, so a second Disconnect
            // cannot close it twice.
            IBleGattServerConnection oldConnection = Interlocked.Exchange(ref _connection, null);
            if (oldConnection != null)
            {
                await oldConnection?.Disconnect();
            }

            IDisposable oldSubscription = Interlocked.Exchange(ref _notificationDisposable, null);
            oldSubscription?.Dispose();

            State = BleConnectionState.Disconnected;

            DisconnectedEvent?.Invoke(this, DisconnectResult.Explicit);
        }

        /// <summary>
        /// Disconnects first, then clears the start, connection, disconnection, battery, metric and
        /// calibration handlers.
        /// </summary>
        public void Dispose()
        {
            Disconnect();

            StartEvent = null;
            ConnectedEvent = null;
            DisconnectedEvent = null;
            BatteryEvent = null;
            MetricEvent = null;
            CalibrationEvent = null;
        }

        /// <summary>
        /// Does nothing unless Connected. It writes the message with its varint length prefix into
        /// a temporary stream and sends the whole array in one characteristic write, and write
        /// errors are caught and dropped.
        /// </summary>
        public async void SendMessage(Message message)
        {
            if (State != BleConnectionState.Connected)
                return;

            using (var tempStream = new MemoryStream(1024))
            {
                message.WriteDelimitedTo(tempStream);
                var messageBytes = tempStream.ToArray();

                try
                {
                    await _connection.WriteCharacteristicValue(Guid.Parse(UartId), Guid.Parse(TxId), messageBytes);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Does nothing while a start is already pending. The result is true on a Start response,
        /// and false on a Finish response or when StartTimeout expires, and a false result
        /// disconnects.
        /// </summary>
        public async void SendStartMessage()
        {
            if (_startingTaskCompletionSource != null)
                return;

            _startingTaskCompletionSource = new TaskCompletionSource<bool>();

            var cts = new CancellationTokenSource();
            // The cancellation callback completes the pending start with false, which is how the
            // timeout is reported.
            cts.Token.Register(() => { _startingTaskCompletionSource?.TrySetResult(false); }, useSynchronizationContext: false);

            var message = new Message
            {
                BehaviorRequest = new Behavior.Types.Request { Type = Behavior.Types.Type.Start, TriggerOffset = _stepCountOffset, Height = _height }
            };

            SendMessage(message);

            // The timer starts after SendMessage is called, but that call is not awaited, so the
            // write may still be in progress.
            cts.CancelAfter(StartTimeout);
            var startResult = await _startingTaskCompletionSource.Task;
            // Clearing it lets a later start request go ahead.
            _startingTaskCompletionSource = null;

            if (!startResult)
            {
                Disconnect();
            }
        }

        /// <summary>
        /// A successful Finish response reaches HandleMessage, which disconnects.
        /// </summary>
        public void SendStopMessage()
        {
            var message = new Message
            {
                BehaviorRequest = new Behavior.Types.Request { Type = Behavior.Types.Type.Finish }
            };

            SendMessage(message);
        }

        /// <summary>
        /// The reply raises BatteryEvent only if the device reports success.
        /// </summary>
        public void SendBatteryMessage()
        {
            var message = new Message
            {
                BatteryRequest = new Battery.Types.Request { Type = Battery.Types.Type.Read }
            };

            SendMessage(message);
        }

        /// <summary>
        /// The reply is passed unchanged to CalibrationEvent.
        /// </summary>
        public void SendCalibrationMessage()
        {
            var message = new Message
            {
                CalibrationRequest = new Calibration.Types.Request { Type = Calibration.Types.Type.HeadAngle }
            };

            SendMessage(message);
        }

        /// <summary>
        /// A successful reply raises LedStateEvent with the current setting.
        /// </summary>
        public void SendLedStateMessage()
        {
            var message = new Message
            {
                LedRequest = new Led.Types.Request { Type = Led.Types.Type.State }
            };

            SendMessage(message);
        }

        /// <summary>
        /// The reply raises LedStateEvent with the setting and LedWriteEvent with true on success,
        /// or only LedWriteEvent with false on failure.
        /// </summary>
        public void SendLedWriteMessage(Led.Types.Mode mode, Led.Types.Effect effect, Int32 brightness, Single period)
        {
            var message = new Message
            {
                LedRequest = new Led.Types.Request
                {
                    Type = Led.Types.Type.Write,
                    Setting = new Led.Types.Setting
                    {
                        Brightness = brightness,
                        Effect = effect,
                        Mode = mode,
                        Period = period
                    }
                }
            };

            SendMessage(message);
        }

        #endregion

        #region - Private methods -

        /// <summary>
        /// Sends each parsed message to the event for its oneof case; an exception from any handler
        /// is caught here, so it never stops the parsing loop in OnNotifyPackets.
        /// </summary>
        private void HandleMessage(Message message)
        {
            try
            {
                switch (message.TypeNameCase)
                {
                    // Requests coming from the device are ignored.
                    case Message.TypeNameOneofCase.BehaviorRequest:
                        break;
                    case Message.TypeNameOneofCase.BehaviorResponse:
                        {
                            var response = message.BehaviorResponse;
                            // Unsuccessful behavior responses raise no event and leave a pending
                            // start to time out.
                            if (response.Success)
                            {
                                if (response.Type == Behavior.Types.Type.Start)
                                {
                                    _startingTaskCompletionSource?.TrySetResult(true);
                                    // This branch is reached only on success, so StartEvent always
                                    // gets StartResult.Success.
                                    StartEvent?.Invoke(this, response.Success ? StartResult.Success : StartResult.DeviceConnectionFailed);
                                }
                                else if (response.Type == Behavior.Types.Type.Finish)
                                {
                                    // Completing a pending start with false makes SendStartMessage
                                    // also call Disconnect.
                                    _startingTaskCompletionSource?.TrySetResult(false);
                                    Disconnect();
                                }
                            }
                        }
                        break;
                    case Message.TypeNameOneofCase.BehaviorRunningMetric:
                        MetricEvent?.Invoke(this, message.BehaviorRunningMetric);
                        break;
                    case Message.TypeNameOneofCase.BatteryResponse:
                        // A battery reply carries a status only on success, and the status then
                        // goes to the same event as unsolicited updates.
                        if (message.BatteryResponse.Success)
                        {
                            BatteryEvent?.Invoke(this, message.BatteryResponse.Status);
                        }
                        break;
                    // Status updates the device sends on its own, without a request.
                    case Message.TypeNameOneofCase.BatteryStatus:
                        BatteryEvent?.Invoke(this, message.BatteryStatus);
                        break;
                    case Message.TypeNameOneofCase.CalibrationResponse:
                        CalibrationEvent?.Invoke(this, message.CalibrationResponse);
                        break;
                    case Message.TypeNameOneofCase.LedResponse:
                        var ledResponse = message.LedResponse;
                        if (ledResponse.Success)
                        {
                            var type = ledResponse.Type;
                            var setting = ledResponse.Setting;
                            LedStateEvent?.Invoke(this, setting);
                            if (type == Led.Types.Type.Write)
                            {
                                LedWriteEvent?.Invoke(this, true);
                            }
                        }
                        else
                        {
                            var type = ledResponse.Type;
                            if (type == Led.Types.Type.Write)
                            {
                                LedWriteEvent?.Invoke(this, false);
                            }
                        }
                        break;
                    // A message with no field set is ignored.
                    case Message.TypeNameOneofCase.None:
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion
    }
}
