// Stand-in for ble.net (not served here): the hook through which device stand-ins put simulated peripherals in range.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using nexus.protocols.ble.scan;
using nexus.protocols.ble.scan.advertisement;

namespace nexus.protocols.ble.simulation
{
    /// <summary>Peripherals in range of every adapter. A peripheral advertises while registered and not connected.</summary>
    public static class SimulatedPeripherals
    {
        private static readonly List<SimulatedPeripheral> _peripherals = new List<SimulatedPeripheral>();

        public static void Register(SimulatedPeripheral peripheral)
        {
            lock (_peripherals)
            {
                if (!_peripherals.Contains(peripheral))
                {
                    _peripherals.Add(peripheral);
                }
            }
        }

        public static void Unregister(SimulatedPeripheral peripheral)
        {
            lock (_peripherals)
            {
                _peripherals.Remove(peripheral);
            }
            peripheral.Disconnect();
        }

        /// <summary>The registered peripheral with the given address, connected or not; null when none is in range.</summary>
        public static SimulatedPeripheral InRange(byte[] address)
        {
            lock (_peripherals)
            {
                return _peripherals.FirstOrDefault(p => p.Address.SequenceEqual(address));
            }
        }

        internal static IReadOnlyList<SimulatedPeripheral> Advertising()
        {
            lock (_peripherals)
            {
                return _peripherals.Where(p => !p.IsConnected).ToList();
            }
        }

        internal static SimulatedPeripheral Find(Guid deviceId)
        {
            return Advertising().FirstOrDefault(p => p.DeviceId == deviceId);
        }
    }

    /// <summary>A device in range: it advertises a name and address, answers writes and sends notifications.</summary>
    public abstract class SimulatedPeripheral
    {
        private readonly List<Connection> _connections = new List<Connection>();

        protected SimulatedPeripheral(string deviceName, byte[] address)
        {
            DeviceName = deviceName;
            Address = address;
            var id = new byte[16];
            Array.Copy(address, 0, id, 16 - address.Length, address.Length);
            DeviceId = new Guid(id);
        }

        public Guid DeviceId { get; }

        public string DeviceName { get; }

        public byte[] Address { get; }

        public virtual IEnumerable<AdvertisingManufacturerData> ManufacturerSpecificData => Enumerable.Empty<AdvertisingManufacturerData>();

        public bool IsConnected
        {
            get
            {
                lock (_connections)
                {
                    return _connections.Count > 0;
                }
            }
        }

        /// <summary>Sends a notification to every connection listening on the characteristic, in order.</summary>
        public void Notify(Guid service, Guid characteristic, byte[] value)
        {
            foreach (var connection in Connections())
            {
                connection.Deliver(service, characteristic, value);
            }
        }

        /// <summary>Drops every connection from the device side.</summary>
        public void Disconnect()
        {
            foreach (var connection in Connections())
            {
                connection.Close();
            }
        }

        protected virtual void OnConnected()
        {
        }

        protected virtual void OnDisconnected()
        {
        }

        /// <summary>Takes a firmware package through the device's bootloader (a DFU); false when it refuses it. By default a device takes none.</summary>
        public virtual bool InstallFirmware(byte[] package)
        {
            return false;
        }

        /// <summary>Handles a write from the central; returns the value the write reports back.</summary>
        protected abstract byte[] OnWrite(Guid service, Guid characteristic, byte[] value);

        internal IBlePeripheral Advertise()
        {
            return new Broadcast(this);
        }

        internal IBleGattServerConnection Connect()
        {
            var connection = new Connection(this);
            lock (_connections)
            {
                _connections.Add(connection);
            }
            OnConnected();
            return connection;
        }

        private List<Connection> Connections()
        {
            lock (_connections)
            {
                return _connections.ToList();
            }
        }

        private void Closed(Connection connection)
        {
            bool removed;
            lock (_connections)
            {
                removed = _connections.Remove(connection);
            }
            if (removed)
            {
                OnDisconnected();
            }
        }

        private sealed class Broadcast : IBlePeripheral, IBleAdvertisement
        {
            public Broadcast(SimulatedPeripheral peripheral)
            {
                DeviceId = peripheral.DeviceId;
                Address = peripheral.Address;
                DeviceName = peripheral.DeviceName;
                ManufacturerSpecificData = peripheral.ManufacturerSpecificData.ToList();
            }

            public Guid DeviceId { get; }

            public byte[] Address { get; }

            public IBleAdvertisement Advertisement => this;

            public string DeviceName { get; }

            public IEnumerable<AdvertisingManufacturerData> ManufacturerSpecificData { get; }
        }

        private sealed class Connection : IBleGattServerConnection
        {
            private readonly SimulatedPeripheral _peripheral;
            private readonly List<IObserver<ConnectionState>> _stateObservers = new List<IObserver<ConnectionState>>();
            private readonly List<Listener> _listeners = new List<Listener>();
            private readonly object _lock = new object();
            private Task _deliveries = Task.CompletedTask;

            public Connection(SimulatedPeripheral peripheral)
            {
                _peripheral = peripheral;
                State = ConnectionState.Connected;
            }

            public byte[] Address => _peripheral.Address;

            public ConnectionState State { get; private set; }

            public IDisposable Subscribe(IObserver<ConnectionState> observer)
            {
                lock (_lock)
                {
                    _stateObservers.Add(observer);
                }
                return new Unsubscriber(() =>
                {
                    lock (_lock)
                    {
                        _stateObservers.Remove(observer);
                    }
                });
            }

            public IDisposable NotifyCharacteristicValue(Guid service, Guid characteristic, Action<byte[]> onNotify, Action<Exception> onError = null)
            {
                var listener = new Listener(service, characteristic, onNotify, onError);
                lock (_lock)
                {
                    _listeners.Add(listener);
                }
                return new Unsubscriber(() =>
                {
                    lock (_lock)
                    {
                        _listeners.Remove(listener);
                    }
                });
            }

            public Task<byte[]> WriteCharacteristicValue(Guid service, Guid characteristic, byte[] value)
            {
                if (State != ConnectionState.Connected)
                {
                    return Task.FromException<byte[]>(new InvalidOperationException("The peripheral is not connected."));
                }
                return Task.Run(() => _peripheral.OnWrite(service, characteristic, value));
            }

            public Task Disconnect()
            {
                Close();
                return Task.CompletedTask;
            }

            public void Deliver(Guid service, Guid characteristic, byte[] value)
            {
                lock (_lock)
                {
                    var targets = _listeners.Where(l => l.Service == service && l.Characteristic == characteristic).ToList();
                    var copy = (byte[])value.Clone();
                    _deliveries = _deliveries.ContinueWith(_ =>
                    {
                        foreach (var listener in targets)
                        {
                            try
                            {
                                listener.OnNotify?.Invoke(copy);
                            }
                            catch (Exception ex)
                            {
                                listener.OnError?.Invoke(ex);
                            }
                        }
                    }, TaskScheduler.Default);
                }
            }

            public void Close()
            {
                List<IObserver<ConnectionState>> observers;
                lock (_lock)
                {
                    if (State == ConnectionState.Disconnected)
                    {
                        return;
                    }
                    State = ConnectionState.Disconnected;
                    observers = _stateObservers.ToList();
                    _listeners.Clear();
                }
                _peripheral.Closed(this);
                foreach (var observer in observers)
                {
                    observer.OnNext(ConnectionState.Disconnected);
                }
            }
        }

        private sealed class Listener
        {
            public Listener(Guid service, Guid characteristic, Action<byte[]> onNotify, Action<Exception> onError)
            {
                Service = service;
                Characteristic = characteristic;
                OnNotify = onNotify;
                OnError = onError;
            }

            public Guid Service { get; }

            public Guid Characteristic { get; }

            public Action<byte[]> OnNotify { get; }

            public Action<Exception> OnError { get; }
        }

        private sealed class Unsubscriber : IDisposable
        {
            private Action _dispose;

            public Unsubscriber(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                System.Threading.Interlocked.Exchange(ref _dispose, null)?.Invoke();
            }
        }
    }
}
