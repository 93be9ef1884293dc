// Stand-in for ble.net (not served here): the adapter, connection and state types the apps call.
using System;
using System.Threading;
using System.Threading.Tasks;
using nexus.protocols.ble.scan;

namespace nexus.protocols.ble
{
    public enum EnabledDisabledState
    {
        Unknown,
        Disabled,
        Disabling,
        Enabling,
        Enabled
    }

    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }

    public enum ConnectionResult
    {
        Success,
        DeviceNotFound,
        ConnectionAttemptCancelled,
        TimedOut
    }

    public enum ConnectionProgress
    {
        SearchingForDevice,
        Connecting,
        Connected
    }

    public interface IAdapterState : IObservable<EnabledDisabledState>
    {
        EnabledDisabledState Value { get; }
    }

    public interface IBluetoothLowEnergyAdapter
    {
        IAdapterState CurrentState { get; }

        Task ScanForBroadcasts(ScanSettings settings, Action<IBlePeripheral> advertisementDiscovered, CancellationToken ct);

        Task<BlePeripheralConnectionRequest> ConnectToDevice(Guid deviceId, CancellationToken ct, Action<ConnectionProgress> progress = null);
    }

    public interface IBleGattServerConnection : IObservable<ConnectionState>
    {
        byte[] Address { get; }

        ConnectionState State { get; }

        IDisposable NotifyCharacteristicValue(Guid service, Guid characteristic, Action<byte[]> onNotify, Action<Exception> onError = null);

        Task<byte[]> WriteCharacteristicValue(Guid service, Guid characteristic, byte[] value);

        Task Disconnect();
    }

    public sealed class BlePeripheralConnectionRequest
    {
        public BlePeripheralConnectionRequest(ConnectionResult connectionResult, IBleGattServerConnection gattServer)
        {
            ConnectionResult = connectionResult;
            GattServer = gattServer;
        }

        public ConnectionResult ConnectionResult { get; }

        public IBleGattServerConnection GattServer { get; }

        public bool IsSuccessful()
        {
            return ConnectionResult == ConnectionResult.Success && GattServer != null;
        }
    }

    public static class BluetoothLowEnergyAdapterExtensions
    {
        public static Task ScanForBroadcasts(this IBluetoothLowEnergyAdapter adapter, Action<IBlePeripheral> advertisementDiscovered, CancellationToken ct)
        {
            return adapter.ScanForBroadcasts(default(ScanSettings), advertisementDiscovered, ct);
        }

        public static async Task ScanForBroadcasts(this IBluetoothLowEnergyAdapter adapter, ScanSettings settings, Action<IBlePeripheral> advertisementDiscovered, TimeSpan? timeout)
        {
            using (var cts = timeout.HasValue ? new CancellationTokenSource(timeout.Value) : new CancellationTokenSource())
            {
                await adapter.ScanForBroadcasts(settings, advertisementDiscovered, cts.Token);
            }
        }

        public static async Task<BlePeripheralConnectionRequest> ConnectToDevice(this IBluetoothLowEnergyAdapter adapter, Guid deviceId, TimeSpan timeout, Action<ConnectionProgress> progress = null)
        {
            using (var cts = new CancellationTokenSource(timeout))
            {
                var request = await adapter.ConnectToDevice(deviceId, cts.Token, progress);
                return request.ConnectionResult == ConnectionResult.ConnectionAttemptCancelled
                    ? new BlePeripheralConnectionRequest(ConnectionResult.DeviceNotFound, null)
                    : request;
            }
        }
    }
}
