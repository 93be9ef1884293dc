/*
 * Keeps one BLE connection to a device given by GUID and exchanges length-delimited protobuf
 * Message values with it over a UART-style GATT service. Writes go to the TX characteristic, and
 * replies arrive as notifications on RX. Connect and Disconnect move State through Connecting,
 * Connected, Disconnecting and Disconnected and report outcomes only through ConnectedEvent and
 * DisconnectedEvent, since both are async void. Notification bytes are appended to _memoryStream
 * and parsed incrementally by OnNotifyPackets. HandleMessage turns LED responses into
 * LedStateEvent and LedWriteEvent.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Ble;
using static Valvadex.Services.Ble.Led.Types;
using Setting = Valvadex.Services.Ble.Led.Types.Setting;
using Valvadex.Services.Ble.Enum;
using Valvadex.Core.Support;
using Google.Protobuf;
using nexus.core;
using nexus.protocols.ble;
using Realms;
using Xamarin.Forms;

namespace Valvadex.Core.Services.Ble.Impl
{
    public class BleLedConnection
    {
        public const int ScanTimeOut = 4000;
        public const int ConnectTimeout = 5000;

        /// <summary>
        /// These service and characteristic UUIDs are used for every write and notification: TX is
        /// written to, and RX is subscribed to.
        /// </summary>
        private const string UartId = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E";
        private const string TxId = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E";
        private const string RxId = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E";
        private const string CccdId = "00002902-0000-1000-8000-00805f9b34fb";

        private readonly Guid _deviceGuid;
        private readonly IBluetoothLowEnergyAdapter _adapter;

        private IBleGattServerConnection _connection;
        private IDisposable _notificationDisposable;
        /// <summary>
        /// Receive buffer shared by successive notifications; _lastReadPosition marks where the
        /// next unparsed message starts.
        /// </summary>
        private MemoryStream _memoryStream;
        private long _lastReadPosition;

        public BleConnectionState State { get; protected set; }

        public bool Initialized { get; protected set; }

        public event EventHandler<ConnectResult> ConnectedEvent;

        public event EventHandler<DisconnectResult> DisconnectedEvent;

        public event EventHandler<Setting> LedStateEvent;

        public event EventHandler<bool> LedWriteEvent;

        public BleLedConnection(IBluetoothLowEnergyAdapter bleAdapter, Guid deviceId)
        {
            _adapter = bleAdapter;
            _deviceGuid = deviceId;
            _memoryStream = null;
            _connection = null;
            _notificationDisposable = null;

            State = BleConnectionState.Disconnected;
        }

        /// <summary>
        /// Callers can't await this, so every outcome, early rejections included, arrives through
        /// ConnectedEvent.
        /// </summary>
        public async void Connect()
        {
            if (_adapter.CurrentState.Value != EnabledDisabledState.Enabled)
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

            State = BleConnectionState.Connecting;

            await Task.Delay(500);

            var connectionRequest =
                await _adapter.ConnectToDevice(_deviceGuid, TimeSpan.FromMilliseconds(ConnectTimeout), progress => { });

            await Task.Delay(100);

            if (connectionRequest.IsSuccessful())
            {
                _connection = connectionRequest.GattServer;
                // Stores the device's MAC address on the first Preference record. If there is none
                // or the write fails, the transaction is rolled back and the connection still
                // proceeds.
                using (var realm = Realm.GetInstance())
                using (var tran = realm.BeginWrite())
                {
                    try
                    {
                        var preference = realm.All<Preference>().First();
                        if (preference == null) throw new Exception("No preference.");
                        preference.DeviceAddress =
                            connectionRequest.GattServer.Address.FormatMacAddress();
                        realm.Add(preference, true);
                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        tran.Rollback();
                    }
                }

                // A link drop reported by the connection goes through Disconnect, which raises
                // DisconnectedEvent with Explicit because State is still Connected.
                _connection.Subscribe(state =>
                {
                    if (state == ConnectionState.Disconnected) Disconnect();
                });

                // Each connection gets a fresh buffer, so bytes left from an earlier link can't be
                // read as the start of a message; the previous stream is disposed.
                Interlocked.Exchange(ref _memoryStream, new MemoryStream(1024))?.Dispose();
                _lastReadPosition = _memoryStream.Position;

                _notificationDisposable = _connection.NotifyCharacteristicValue(Guid.Parse(UartId), Guid.Parse(RxId),
                    OnNotifyPackets);

                State = BleConnectionState.Connected;
                ConnectedEvent?.Invoke(this, ConnectResult.Success);

                // request led state
                await Task.Delay(100).ContinueWith(task =>
                {
                    // The LED state request goes out on the main thread about 100 ms after
                    // ConnectedEvent, and its reply comes back as LedStateEvent.
                    Device.BeginInvokeOnMainThread(SendLedStateMessage);
                });

            }
            else
            {
                // Only a timeout is reported separately; any other failure becomes ErrorOccured.
                ConnectedEvent?.Invoke(this,
                    connectionRequest.ConnectionResult == ConnectionResult.TimedOut
                        ? ConnectResult.ConnectingTimeout
                        : ConnectResult.ErrorOccured);
                State = BleConnectionState.Disconnected;
            }
        }

        /// <summary>
        /// Reassembles messages split across notifications. Bytes are appended at the end, then
        /// parsing restarts from _lastReadPosition; a truncated message throws, and the position
        /// returns to the end so the next fragment extends it. Example: a message with a one-byte
        /// length of 30 that arrives as 20 and then 11 bytes fails on the first notification and
        /// parses on the second, moving _lastReadPosition to 31. At most one message is parsed per
        /// notification.
        /// </summary>
        private async void OnNotifyPackets(byte[] values)
        {
            await _memoryStream.WriteAsync(values, 0, values.Length);
            var endPosition = _memoryStream.Position;
            try
            {
                _memoryStream.Position = _lastReadPosition;
                var message = Message.Parser.ParseDelimitedFrom(_memoryStream);
                HandleMessage(message);
                _lastReadPosition = _memoryStream.Position;
                _memoryStream.Position = endPosition;
            }
            catch (Exception)
            {
                _memoryStream.Position = endPosition;
            }
        }

        /// <summary>
        /// In any state but Connected, this only reports ErrorOccured and sets Disconnected;
        /// nothing is closed.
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


            // _connection is cleared before awaiting, so it is already null when DisconnectedEvent
            // fires.
            var gattServerConnection = Interlocked.Exchange(ref _connection, null);
            if (gattServerConnection != null)
            {
                await gattServerConnection.Disconnect();
            }

            Interlocked.Exchange(ref _notificationDisposable, null)?.Dispose();

            State = BleConnectionState.Disconnected;
            DisconnectedEvent?.Invoke(this, DisconnectResult.Explicit);
        }

        /// <summary>
        /// Disconnect returns at its first await, so the handlers below may be cleared before the
        /// close finishes, and its DisconnectedEvent may then reach no subscriber.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            ConnectedEvent = null;
            DisconnectedEvent = null;

            LedStateEvent = null;
            LedWriteEvent = null;
        }

        /// <summary>
        /// The message is written with a varint length prefix, the framing OnNotifyPackets expects
        /// on receive. A failed write is swallowed, so LED write results are known only from
        /// LedWriteEvent.
        /// </summary>
        public async void SendMessage(Message message)
        {
            if (State != BleConnectionState.Connected) return;

            byte[] buf;

            using (var tempStream = new MemoryStream(1024))
            {
                message.WriteDelimitedTo(tempStream);
                buf = tempStream.ToArray();
                try
                {
                    await _connection.WriteCharacteristicValue(Guid.Parse(UartId), Guid.Parse(TxId), buf);
                }
                catch (Exception)
                {
                }
            }
        }

        public void SendLedStateMessage()
        {
            var message = new Message
            {
                LedRequest = new Request
                {
                    Type = Led.Types.Type.State
                }
            };

            SendMessage(message);
        }

        /// <summary>
        /// The reply is handled in HandleMessage: success raises LedStateEvent with the returned
        /// setting and then LedWriteEvent(true), and failure raises LedWriteEvent(false).
        /// </summary>
        public void SendLedWriteMessage(Led.Types.Mode mode, Led.Types.Effect effect, int brightness, float period)
        {
            var message = new Message
            {
                LedRequest = new Request
                {
                    Type = Led.Types.Type.Write,
                    Setting = new Setting
                    {
                        Brightness = brightness,
                        Effect = effect,
                        Mode = mode,
                        Period = period
                    }
                },
            };

            SendMessage(message);
        }

        /// <summary>
        /// Only LedResponse is acted on, and successful State and Write replies both raise
        /// LedStateEvent. Subscriber exceptions are caught here because one reaching
        /// OnNotifyPackets would leave _lastReadPosition where it was, so the same message would be
        /// parsed and handled again.
        /// </summary>
        private void HandleMessage(Message message)
        {
            try
            {
                switch (message.TypeNameCase)
                {
                    case Message.TypeNameOneofCase.LedResponse:
                        var response = message.LedResponse;
                        if (response.Success)
                        {
                            var type = response.Type;
                            var setting = response.Setting;
                            LedStateEvent?.Invoke(this, setting);
                            if (type == Led.Types.Type.Write)
                            {
                                LedWriteEvent?.Invoke(this, true);
                            }
                        }
                        else
                        {
                            if (response.Type == Led.Types.Type.Write)
                            {
                                LedWriteEvent?.Invoke(this, false);
                            }
                        }

                        break;
                    case Message.TypeNameOneofCase.None:
                        break;
                    case Message.TypeNameOneofCase.BehaviorRequest:
                        break;
                    case Message.TypeNameOneofCase.BehaviorResponse:
                        break;
                    case Message.TypeNameOneofCase.BehaviorRunningMetric:
                        break;
                    case Message.TypeNameOneofCase.BatteryRequest:
                        break;
                    case Message.TypeNameOneofCase.BatteryResponse:
                        break;
                    case Message.TypeNameOneofCase.BatteryStatus:
                        break;
                    case Message.TypeNameOneofCase.LedRequest:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
