// Stand-in for the Nordic DFU library's Java side and the sensor's bootloader (not served here): answers the binding's JNI calls, reports an update's progress and then the new firmware.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using NO.Nordicsemi.Android.Dfu;

namespace NordicDfu.Device
{
    public static class NordicDfuDevice
    {
        private static readonly List<IDfuProgressListener> _listeners = new List<IDfuProgressListener>();
        private static readonly Dictionary<Java.Lang.Object, string> _addresses = new Dictionary<Java.Lang.Object, string>();
        private static CancellationTokenSource _update;

        // Raised (on the main thread) with the device address once an update has written the new firmware.
        public static event EventHandler<string> FirmwareUpdated;

        // Time between two progress reports.
        public static TimeSpan Step { get; set; } = TimeSpan.FromMilliseconds(100);

        public static void Install()
        {
            JniDispatcher.Register("no/nordicsemi/android/dfu/DfuServiceInitiator", OnInitiatorCall);
            JniDispatcher.Register("no/nordicsemi/android/dfu/DfuServiceListenerHelper", OnListenerHelperCall);
            JniDispatcher.Register("no/nordicsemi/android/dfu/DfuServiceController", call =>
            {
                Interlocked.Exchange(ref _update, null)?.Cancel();
                return null;
            });
        }

        private static object OnInitiatorCall(JniCall call)
        {
            switch (call.MethodName)
            {
                case "<init>":
                    lock (_addresses)
                    {
                        _addresses[call.Target] = (string)call.Arguments[0];
                    }
                    return null;
                case "createDfuNotificationChannel":
                    return null;
                case "start":
                    string address;
                    lock (_addresses)
                    {
                        _addresses.TryGetValue(call.Target, out address);
                    }
                    var update = new CancellationTokenSource();
                    Interlocked.Exchange(ref _update, update)?.Cancel();
                    Task.Run(() => Run(address, update.Token));
                    return new Java.Lang.Object();
                default:
                    // The builder's setters return the initiator itself.
                    return call.Target;
            }
        }

        private static object OnListenerHelperCall(JniCall call)
        {
            var listener = (IDfuProgressListener)call.Arguments[1];
            lock (_listeners)
            {
                _listeners.Remove(listener);
                if (call.MethodName == "registerProgressListener")
                {
                    _listeners.Add(listener);
                }
            }
            return null;
        }

        private static async Task Run(string address, CancellationToken aborted)
        {
            if (string.IsNullOrEmpty(address))
            {
                Report(l => l.OnError(address, 4100, "No device address"));
                return;
            }

            var steps = new List<Action<IDfuProgressListener>>
            {
                l => l.OnDeviceConnecting(address),
                l => l.OnDfuProcessStarting(address),
                l => l.OnEnablingDfuMode(address)
            };
            for (var percent = 0; percent <= 100; percent += 10)
            {
                var p = percent;
                steps.Add(l => l.OnProgressChanged(address, p));
            }
            steps.Add(l => l.OnFirmwareValidating(address));
            steps.Add(l => l.OnDeviceDisconnecting(address));

            foreach (var step in steps)
            {
                try
                {
                    await Task.Delay(Step, aborted);
                }
                catch (OperationCanceledException)
                {
                    Report(l => l.OnDfuAborted(address));
                    return;
                }

                Report(step);
            }

            Report(l => l.OnDfuCompleted(address));
            new Handler().Post(() => FirmwareUpdated?.Invoke(null, address));
        }

        private static void Report(Action<IDfuProgressListener> report)
        {
            new Handler().Post(() =>
            {
                IDfuProgressListener[] listeners;
                lock (_listeners)
                {
                    listeners = _listeners.ToArray();
                }
                foreach (var listener in listeners)
                {
                    report(listener);
                }
            });
        }
    }
}
