/*
 * Keeps one Bluetooth LE link to a device chosen by Guid, reports each outcome through events, and
 * exchanges length-delimited protobuf Messages over a UART-style service. Connect checks the
 * adapter and State, connects, saves the device address into the first Realm Preference, and
 * subscribes to link-state changes and receive notifications. Notification chunks are appended to
 * a shared MemoryStream, and OnNotifyPackets parses every complete message from _lastReadPosition
 * onward into HandleMessage, which raises the events. SendStartMessage and HandleMessage share
 * _startingTaskCompletionSource: a Start reply resolves it true, while a Finish reply or the
 * StartTimeout resolves it false and leads to Disconnect.
 */
using Valvadex.Core.Models.Domains;
using Valvadex.Core.Models.Message;
using Valvadex.Core.Services.Ble.Enum;
using Valvadex.Core.Support;
using Google.Protobuf;
using nexus.core;
using nexus.protocols.ble;
using nexus.protocols.ble.scan;
using Realms;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Valvadex.Core.Services.Ble.Impl
{
	public class BleDeviceConnection : IBleDeviceConnection, IDisposable
	{
		public const int ScanTimeOut = 4000;
		/// <summary>
		/// Milliseconds; converted to a TimeSpan for the adapter's ConnectToDevice call.
		/// </summary>
		public const int ConnectTimeout = 10000;
		/// <summary>
		/// Milliseconds SendStartMessage waits for a successful Start reply before it disconnects.
		/// </summary>
		public const int StartTimeout = 2000;

		public event EventHandler<StartResult> StartEvent;
		public event EventHandler<ConnectResult> ConnectedEvent;
		public event EventHandler<DisconnectResult> DisconnectedEvent;

		public event EventHandler<Models.Message.Battery.Types.BatteryStatus> BatteryEvent;
		public event EventHandler<Models.Message.Behavior.Types.RunningMetric> MetricEvent;


		private const string UartId = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E";
		private const string TxId = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E";
		private const string RxId = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E";

		private const string CccdId = "00002902-0000-1000-8000-00805f9b34fb";

		private readonly Guid _deviceGuid;
		/// <summary>
		/// Sent as TriggerOffset in the Start request, together with _height as Height.
		/// </summary>
		private readonly int _stepCountOffset;
		private readonly float _height;
		private Action<Action> _runOnMainThread;
		private readonly IBluetoothLowEnergyAdapter _adapter;
		private IBleGattServerConnection _connection;
		private IDisposable _notificationDisposable;

		/// <summary>
		/// Receive buffer: bytes before _lastReadPosition are already parsed, and bytes after it
		/// are the start of a message still incomplete.
		/// </summary>
		private MemoryStream _memoryStream = null;
		private long _lastReadPosition = 0;

		/// <summary>
		/// Non-null only while a Start request awaits its reply; SendStartMessage also uses it to
		/// refuse a second concurrent start.
		/// </summary>
		private TaskCompletionSource<bool> _startingTaskCompletionSource;

		public BleConnectionState State { get; protected set; }

		public bool Initialized { get; protected set; }

		public BleDeviceConnection ( IBluetoothLowEnergyAdapter adapter, Guid deviceGuid, int stepCountOffset, float height, Action<Action> runOnMainThread )
		{
			this._adapter = adapter;
			this._deviceGuid = deviceGuid;
			this._stepCountOffset = stepCountOffset;
			this._height = height;
			this._runOnMainThread = runOnMainThread;
			this._memoryStream = null;
			this._connection = null;
			this._notificationDisposable = null;

			State = BleConnectionState.Disconnected;
		}

		/// <summary>
		/// Because the method is async void, callers learn the result only through ConnectedEvent,
		/// or through StartEvent or a disconnect when autoStart is true.
		/// </summary>
		public async void Connect ( bool autoStart )
		{
			// check current state
			if ( _adapter.CurrentState.Value != EnabledDisabledState.Enabled ) {
				ConnectedEvent?.Invoke ( this, ConnectResult.AdapterDisabled );
				return;
			}

			// Only Disconnected may connect; any other state reports ErrorOccured and leaves State
			// unchanged.
			if ( State != BleConnectionState.Disconnected ) {
				ConnectedEvent?.Invoke ( this, ConnectResult.ErrorOccured );
				return;
			}

			// return to fresh if current connection exists
			if ( _connection != null ) {
				Disconnect ();
			}

			// Set before the first await, so a second Connect during the delays fails the state
			// check above.
			State = BleConnectionState.Connecting;

			// need delay 
			await Task.Delay ( 500 );

			// try connect
			var connectionRequest =
				await _adapter.ConnectToDevice ( _deviceGuid, TimeSpan.FromMilliseconds ( ConnectTimeout ), progress => { } );

			// need delay 
			await Task.Delay ( 500 );

			// pass it if result is success
			if ( connectionRequest.IsSuccessful () ) {
				// bind connection
				_connection = connectionRequest.GattServer;

				// save address to db
				using (var realm = Realm.GetInstance ()) {
					using (var transaction = realm.BeginWrite ()) {
						try {
							// First() throws on an empty collection; that exception and the null
							// check both end in Rollback, so a missing Preference does not stop
							// the connection.
							var preference = realm.All<Preference> ().First ();
							if ( preference == null )
								throw new Exception ( "No preference." );

							preference.DeviceAddres = FormatHelper.FormatMacAddress ( connectionRequest.GattServer.Address );
							// The true flag makes Add update the existing object in place instead
							// of inserting a duplicate.
							realm.Add ( preference, true );

							transaction.Commit ();
						}
						catch ( Exception ignored ) {
							transaction.Rollback ();
						}
					}
				}

				// A link drop reported by the device runs Disconnect, which tears down from
				// Connected and raises DisconnectedEvent with Explicit.
				_connection.Subscribe ( state => {
					if ( state == ConnectionState.Disconnected ) {
						Disconnect ();
					}
				} );

				// receive message
				Interlocked.Exchange ( ref _memoryStream, new MemoryStream ( 1024 ) )?.Dispose ();
				// The stream was just replaced with a fresh one, so parsing starts at 0 with no
				// bytes left from an earlier session.
				_lastReadPosition = _memoryStream.Position;
				// The returned handle is kept so Disconnect can stop notifications.
				_notificationDisposable = _connection.NotifyCharacteristicValue ( Guid.Parse ( UartId ), Guid.Parse ( RxId ), OnNotifyPackets );

				// connected
				State = BleConnectionState.Connected;


				// start notify message
				if ( autoStart ) {
					// With autoStart, ConnectedEvent Success is not raised here; the caller learns
					// the result from StartEvent or from the disconnect on timeout.
					SendStartMessage ();
				}
				else {
					ConnectedEvent?.Invoke ( this, ConnectResult.Success );
				}
			}
			else {
				// DeviceNotFound maps to NotFound; every other failure maps to ErrorOccured.
				ConnectedEvent?.Invoke ( this,
					connectionRequest.ConnectionResult == ConnectionResult.DeviceNotFound
						? ConnectResult.NotFound
						: ConnectResult.ErrorOccured );

				State = BleConnectionState.Disconnected;
			}
		}

		/// <summary>
		/// Example: a 12-byte chunk holds a varint length of 15 plus 11 body bytes, so parsing from
		/// 0 throws on the truncated message and the catch keeps _lastReadPosition at 0. The next 8
		/// bytes bring the end to 20; a 16-byte message is parsed, _lastReadPosition becomes 16,
		/// and the remaining 4 bytes wait for more data.
		/// </summary>
		private async void OnNotifyPackets ( byte[] values )
		{

			await _memoryStream.WriteAsync ( values, 0, values.Length );

			var currentPosition = _memoryStream.Position;

			try {
				while ( _lastReadPosition < currentPosition ) {
					_memoryStream.Position = _lastReadPosition;
					var message = Message.Parser.ParseDelimitedFrom ( _memoryStream );
					HandleMessage ( message );

					_lastReadPosition = _memoryStream.Position;
				}
				// Moves back to the end so the next WriteAsync appends after every byte received.
				_memoryStream.Position = currentPosition;
			}
			catch ( Exception ignored ) {
				// restore position if no enough data
				_memoryStream.Position = currentPosition;
			}
		}

		/// <summary>
		/// From any state other than Connected, this only raises ErrorOccured and forces
		/// Disconnected; it makes no link call.
		/// </summary>
		public async void Disconnect ()
		{
			if ( State != BleConnectionState.Connected ) {
				DisconnectedEvent?.Invoke ( this, DisconnectResult.ErrorOccured );
				State = BleConnectionState.Disconnected;
				return;
			}


			State = BleConnectionState.Disconnecting;

			// don't have to disconnect already created connection
			var connection = Interlocked.Exchange ( ref _connection, null );
			if ( connection != null ) {
				await connection.Disconnect();
			}

			Interlocked.Exchange ( ref _notificationDisposable, null )?.Dispose ();

			State = BleConnectionState.Disconnected;
			DisconnectedEvent?.Invoke ( this, DisconnectResult.Explicit );
		}

		/// <summary>
		/// Disconnect runs synchronously only until its first await, so the handlers are cleared
		/// before it raises its final event.
		/// </summary>
		public void Dispose ()
		{
			Disconnect ();
			this.StartEvent = null;
			this.ConnectedEvent = null;
			this.DisconnectedEvent = null;
			this.BatteryEvent = null;
			this.MetricEvent = null;
		}

		/// <summary>
		/// Writes a varint length prefix before the message bytes, the same framing that
		/// OnNotifyPackets parses. Messages sent while not Connected are dropped, and write errors
		/// are swallowed.
		/// </summary>
		public async void SendMessage ( Message message )
		{
			// send only if connected state
			if ( State != BleConnectionState.Connected ) {
				return;
			}

			using (var tempStream = new MemoryStream ( 1024 )) {
				message.WriteDelimitedTo ( tempStream );

				var bytes = tempStream.ToArray ();

				// try writing
				try {
					await _connection.WriteCharacteristicValue ( Guid.Parse ( UartId ), Guid.Parse ( TxId ), bytes );
				}
				catch ( Exception ignored ) {
					// N/A
				}
			}
		}

		/// <summary>
		/// After StartTimeout (2000 ms) with no Start reply, the token callback sets the result to
		/// false and the link is disconnected.
		/// </summary>
		public async void SendStartMessage ()
		{
			if ( _startingTaskCompletionSource != null )
				return;

			_startingTaskCompletionSource = new TaskCompletionSource<bool> ();
			var timeoutTokenSource = new CancellationTokenSource ();

			// register timeout
			timeoutTokenSource.Token.Register ( () => _startingTaskCompletionSource?.TrySetResult ( false ), false );


			var message = new Message () {
				BehaviorRequest = new Models.Message.Behavior.Types.Request () {
					Type = Models.Message.Behavior.Types.Type.Start,
					TriggerOffset = _stepCountOffset,
					Height = _height
				}
			};

			// send start
			SendMessage ( message );

			// wait with timeout
			timeoutTokenSource.CancelAfter ( StartTimeout );
			var result = await _startingTaskCompletionSource.Task;
			// Cleared so a later start can be sent and a timeout callback that fires late finds
			// nothing to complete.
			_startingTaskCompletionSource = null;

			if ( !result ) {
				Disconnect ();
			}
		}

		public void SendStopMessage ()
		{
			var message = new Message () {
				BehaviorRequest = new Models.Message.Behavior.Types.Request () {
					Type = Models.Message.Behavior.Types.Type.Finish,
				}
			};

			SendMessage ( message );
		}

		public void SendBatteryMessage ()
		{
			var message = new Message () {
				BatteryRequest = new Models.Message.Battery.Types.Request () {
					Type = Models.Message.Battery.Types.Type.Read,
				}
			};

			SendMessage ( message );
		}

		/// <summary>
		/// Behavior replies with Success false are ignored. Exceptions thrown by event handlers are
		/// caught here, so a failing subscriber does not break the parse loop in OnNotifyPackets.
		/// </summary>
		private void HandleMessage ( Message message )
		{
			try {
				switch ( message.TypeNameCase ) {
				case Message.TypeNameOneofCase.BehaviorResponse:
					var response = message.BehaviorResponse;
					if ( response.Success ) {
						if ( response.Type == Models.Message.Behavior.Types.Type.Start ) {
							_startingTaskCompletionSource?.TrySetResult ( true );
							// response.Success is already true on this path, so StartEvent always
							// carries Success.
							StartEvent?.Invoke ( this, response.Success ? StartResult.Success : StartResult.ErrorOccured );
						}
						else if ( response.Type == Models.Message.Behavior.Types.Type.Finish ) {
							// A Finish reply ends a pending start as failed, and the link is
							// closed as well.
							_startingTaskCompletionSource?.TrySetResult ( false );
							Disconnect ();
						}
					}
					break;
				case Message.TypeNameOneofCase.BehaviorRunningMetric:
					MetricEvent?.Invoke ( this, message.BehaviorRunningMetric );
					break;
				case Message.TypeNameOneofCase.BatteryResponse:
					if ( message.BatteryResponse.Success ) {
						BatteryEvent?.Invoke ( this, message.BatteryResponse.Status );
					}
					break;
				case Message.TypeNameOneofCase.BatteryStatus:
					// Unsolicited battery status goes to the same event as the reply to
					// SendBatteryMessage.
					BatteryEvent?.Invoke ( this, message.BatteryStatus );
					break;
				}
			}
			catch ( Exception ignored ) {
				// message handling exception
			}
		}
	}
}
