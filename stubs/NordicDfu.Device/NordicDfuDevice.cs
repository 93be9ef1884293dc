// Stand-in for the Nordic DFU library's Java side and the sensor's bootloader (not served here): answers the binding's JNI calls,
// sends the package (a raw resource of the app) to the simulated peripheral at the address and reports the update's progress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using NO.Nordicsemi.Android.Dfu;
using nexus.protocols.ble.simulation;

namespace NordicDfu.Device
{
    public static class NordicDfuDevice
    {
        private static readonly List<IDfuProgressListener> _listeners = new List<IDfuProgressListener>();
        private static readonly Dictionary<Java.Lang.Object, string> _addresses = new Dictionary<Java.Lang.Object, string>();
        private static readonly Dictionary<Java.Lang.Object, int> _packages = new Dictionary<Java.Lang.Object, int>();
        private static CancellationTokenSource _update;

        // Time between two progress reports.
        public static TimeSpan Step { get; set; } = TimeSpan.FromMilliseconds(100);

        public static void Install()
        {
            JniDispatcher.Register("no/nordicsemi/android/dfu/DfuServiceInitiator", OnInitiatorCall);
            JniDispatcher.Register("no/nordicsemi/android/dfu/DfuServiceListenerHelper", OnListenerHelperCall);
            JniDispatcher.Register("no/nordicsemi/android/dfu/DfuServiceController", call =>
            {
                // Every controller call aborts the running update, pause and resume included,
                // while the library's controller can also pause and resume it.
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
                // Does nothing here; the library creates the notification channel its DFU service
                // uses.
                case "createDfuNotificationChannel":
                    return null;
                // Only setZip with a single int, a raw resource id, is recorded. The library's
                // other setZip forms, such as a file path or a Uri, fall to the default case, so
                // start then reports that no firmware package was given.
                case "setZip" when call.Arguments.Length == 1 && call.Arguments[0] is int resource:
                    lock (_addresses)
                    {
                        _packages[call.Target] = resource;
                    }
                    return call.Target;
                case "start":
                    string address;
                    int package;
                    lock (_addresses)
                    {
                        _addresses.TryGetValue(call.Target, out address);
                        _packages.TryGetValue(call.Target, out package);
                    }
                    var update = new CancellationTokenSource();
                    Interlocked.Exchange(ref _update, update)?.Cancel();
                    Task.Run(() => Run(address, RawResource(package), update.Token));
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

        private static async Task Run(string address, byte[] package, CancellationToken aborted)
        {
            if (string.IsNullOrEmpty(address))
            {
                Report(l => l.OnError(address, 4100, "No device address"));
                return;
            }
            if (package == null)
            {
                Report(l => l.OnError(address, 4101, "No firmware package"));
                return;
            }
            var device = SimulatedPeripherals.InRange(address.Split(':').Select(b => Convert.ToByte(b, 16)).ToArray());
            if (device == null)
            {
                Report(l => l.OnDeviceConnecting(address));
                Report(l => l.OnError(address, 4102, "Device not found"));
                return;
            }

            // These reports are timed steps only, one per Step. The package reaches the simulated
            // device in a single call after the last step, so a refusal is reported after
            // OnDeviceDisconnecting. The library instead reports progress as the transfer goes.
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

            if (!device.InstallFirmware(package))
            {
                Report(l => l.OnError(address, 4103, "Firmware refused by the device"));
                return;
            }
            Report(l => l.OnDfuCompleted(address));
        }

        // The app's raw resource: the head's Resource.Raw constant with that id names it, the app's assemblies carry it as "<name>.zip".
        private static byte[] RawResource(int id)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            var name = assemblies.SelectMany(a => a.GetExportedTypes())
                .Where(t => t.Name == "Raw" && t.DeclaringType?.Name == "Resource")
                .SelectMany(t => t.GetFields())
                .FirstOrDefault(f => f.IsLiteral && f.GetRawConstantValue() is int value && value == id)?.Name;
            foreach (var assembly in assemblies)
            {
                var resource = name == null ? null : assembly.GetManifestResourceNames().FirstOrDefault(r => r.EndsWith("." + name + ".zip"));
                if (resource != null)
                {
                    using (var stream = new MemoryStream())
                    {
                        assembly.GetManifestResourceStream(resource).CopyTo(stream);
                        return stream.ToArray();
                    }
                }
            }
            return null;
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
