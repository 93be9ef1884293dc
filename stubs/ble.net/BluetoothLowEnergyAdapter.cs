// Stand-in for ble.net (not served here): the adapter, which scans for and connects to the simulated peripherals.
using System;
using System.Threading;
using System.Threading.Tasks;
using nexus.protocols.ble.scan;
using nexus.protocols.ble.simulation;

namespace nexus.protocols.ble
{
    public class BluetoothLowEnergyAdapter : IBluetoothLowEnergyAdapter
    {
        private static readonly TimeSpan AdvertisingInterval = TimeSpan.FromMilliseconds(200);

        private static BluetoothLowEnergyAdapter _default;

        /// <summary>
        /// The state is fixed at Enabled and Subscribe never calls its observer, whereas ble.net
        /// reports the device's actual Bluetooth radio state and notifies observers when it
        /// changes.
        /// </summary>
        public IAdapterState CurrentState { get; } = new EnabledAdapterState();

        /// <summary>
        /// This body is empty and ignores the activity, unlike ble.net on Android, where Init must
        /// be called with the activity before ObtainDefaultAdapter.
        /// </summary>
        public static void Init(object activity)
        {
        }

        public static IBluetoothLowEnergyAdapter ObtainDefaultAdapter(object context)
        {
            return _default ?? (_default = new BluetoothLowEnergyAdapter());
        }

        public static void OnActivityResult(int requestCode, object resultCode, object data)
        {
        }

        public async Task ScanForBroadcasts(ScanSettings settings, Action<IBlePeripheral> advertisementDiscovered, CancellationToken ct)
        {
            var ignoreRepeats = settings.IgnoreRepeatBroadcasts || (settings.Filter?.IgnoreRepeatBroadcasts ?? false);
            var reported = new System.Collections.Generic.HashSet<Guid>();
            while (!ct.IsCancellationRequested)
            {
                foreach (var peripheral in SimulatedPeripherals.Advertising())
                {
                    if (ct.IsCancellationRequested)
                    {
                        break;
                    }
                    if (!ignoreRepeats || reported.Add(peripheral.DeviceId))
                    {
                        advertisementDiscovered?.Invoke(peripheral.Advertise());
                    }
                }
                if (!await DelayAsync(ct))
                {
                    break;
                }
            }
        }

        public async Task<BlePeripheralConnectionRequest> ConnectToDevice(Guid deviceId, CancellationToken ct, Action<ConnectionProgress> progress = null)
        {
            progress?.Invoke(ConnectionProgress.SearchingForDevice);
            while (!ct.IsCancellationRequested)
            {
                var peripheral = SimulatedPeripherals.Find(deviceId);
                if (peripheral != null)
                {
                    progress?.Invoke(ConnectionProgress.Connecting);
                    var connection = peripheral.Connect();
                    progress?.Invoke(ConnectionProgress.Connected);
                    return new BlePeripheralConnectionRequest(ConnectionResult.Success, connection);
                }
                if (!await DelayAsync(ct))
                {
                    break;
                }
            }
            return new BlePeripheralConnectionRequest(ConnectionResult.ConnectionAttemptCancelled, null);
        }

        private static async Task<bool> DelayAsync(CancellationToken ct)
        {
            try
            {
                await Task.Delay(AdvertisingInterval, ct);
                return true;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        private sealed class EnabledAdapterState : IAdapterState
        {
            public EnabledDisabledState Value => EnabledDisabledState.Enabled;

            public IDisposable Subscribe(IObserver<EnabledDisabledState> observer)
            {
                return new NoSubscription();
            }
        }

        private sealed class NoSubscription : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
