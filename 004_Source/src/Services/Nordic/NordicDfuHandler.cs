/*
 * Runs a firmware update on the registered device. It reads the device address and name from the
 * first stored Preference, then starts the Nordic DFU service with the bundled firmware package.
 * The constructor registers this object as the library's progress listener and Dispose unregisters
 * it. Library callbacks become four events: StateEvent for each phase, ProgressEvent for
 * percentages, ErrorEvent for error messages, and FinishEvent, which is true after completion and
 * false after an abort or error.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using NO.Nordicsemi.Android.Dfu;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Ble;
using Valvadex.Services.Ble.Enum;

namespace Valvadex.Droid.Services.Nordic
{
    // Updates the registered device's firmware with the bundled package through the Nordic DFU library.
    public class NordicDfuHandler : Java.Lang.Object, INordicDfuHandler, IDfuProgressListener
    {
        /// <summary>
        /// Set only by a successful StartDfuUpdate. Until then CancelUpdate returns false.
        /// </summary>
        private DfuServiceController _controller;

        public event EventHandler<string> ErrorEvent;
        public event EventHandler<NordicDfuState> StateEvent;
        public event EventHandler<bool> FinishEvent;
        public event EventHandler<int> ProgressEvent;

        public NordicDfuHandler()
        {
            // Each instance registers its own listener. Since AndroidInitializer registers this
            // type as transient, every resolved instance listens until it is disposed.
            DfuServiceListenerHelper.RegisterProgressListener(Application.Context, this);
        }

        public bool StartDfuUpdate()
        {
            string address;
            string name;
            // The strings are copied out inside the using block, because Realm objects cannot be
            // read after their Realm instance is closed.
            using (var realm = Realm.GetInstance())
            {
                var preference = realm.All<Preference>().FirstOrDefault();
                address = preference?.DeviceAddress;
                name = preference?.DeviceName;
            }

            // With no Preference row, or an empty address, no update starts and the caller gets
            // false.
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            // Android 8.0 (API 26) and later require notification channels, and the library's
            // service posts its progress notification on one.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                DfuServiceInitiator.CreateDfuNotificationChannel(Application.Context);
            }

            // Start returns the controller that CancelUpdate uses. SetZip takes the raw resource
            // id of the bundled firmware package, not a file path.
            _controller = new DfuServiceInitiator(address)
                .SetDeviceName(name)
                .SetKeepBond(false)
                .SetUnsafeExperimentalButtonlessServiceInSecureDfuEnabled(true)
                .SetZip(Resource.Raw.firmware)
                .Start(Application.Context, Java.Lang.Class.FromType(typeof(DfuService)));
            return true;
        }

        public bool CancelUpdate()
        {
            if (_controller == null)
            {
                return false;
            }

            // Abort only asks the service to stop. The result comes back later through
            // OnDfuAborted or OnError.
            _controller.Abort();
            return true;
        }

        public void OnDeviceConnecting(string deviceAddress) => StateEvent?.Invoke(this, NordicDfuState.Connecting);

        public void OnDfuProcessStarting(string deviceAddress) => StateEvent?.Invoke(this, NordicDfuState.Starting);

        public void OnEnablingDfuMode(string deviceAddress) => StateEvent?.Invoke(this, NordicDfuState.EnablingDfu);

        /// <summary>
        /// Every progress callback raises Uploading again before the percentage, so StateEvent
        /// repeats Uploading once per step.
        /// </summary>
        public void OnProgressChanged(string deviceAddress, int percent)
        {
            StateEvent?.Invoke(this, NordicDfuState.Uploading);
            ProgressEvent?.Invoke(this, percent);
        }

        public void OnFirmwareValidating(string deviceAddress) => StateEvent?.Invoke(this, NordicDfuState.Validating);

        public void OnDeviceDisconnecting(string deviceAddress) => StateEvent?.Invoke(this, NordicDfuState.Disconnecting);

        public void OnDfuCompleted(string deviceAddress)
        {
            StateEvent?.Invoke(this, NordicDfuState.Completed);
            FinishEvent?.Invoke(this, true);
        }

        public void OnDfuAborted(string deviceAddress)
        {
            StateEvent?.Invoke(this, NordicDfuState.Aborted);
            FinishEvent?.Invoke(this, false);
        }

        /// <summary>
        /// Only the message is forwarded. The numeric error code is dropped.
        /// </summary>
        public void OnError(string deviceAddress, int error, string message)
        {
            ErrorEvent?.Invoke(this, message);
            FinishEvent?.Invoke(this, false);
        }

        /// <summary>
        /// Unregistering first stops callbacks from reaching this object while the base class
        /// releases its Java peer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DfuServiceListenerHelper.UnregisterProgressListener(Application.Context, this);
            base.Dispose(disposing);
        }
    }

    // The service the DFU library runs the update in.
    [Service]
    public class DfuService : DfuBaseService
    {
        /// <summary>
        /// Returning null means components cannot bind to this service. The DFU library starts it
        /// through Start.
        /// </summary>
        public override IBinder OnBind(Android.Content.Intent intent) => null;
    }
}
