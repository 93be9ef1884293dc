/*
 * A process-wide Android application that tracks the current activity and controls the run-monitor
 * background service through MessagingCenter. Lifecycle callbacks keep CrossCurrentActivity
 * pointed at the latest created, started or resumed activity; the start and finish handlers read
 * it to find the service type. Requesters send StateBackgroundService, StartBackgroundService or
 * FinishBackgroundService. The handlers check RunningMonitorService.BackgroundState, then either
 * start or stop the service or reply at once with StatedBackgroundService,
 * StartedBackgroundService or FinishedBackgroundService. It also holds the Bluetooth LE adapter
 * that the activity creates once per process.
 */
using Android.App;
using Android.Runtime;
using Android.OS;

using nexus.protocols.ble;

using Xamarin.Forms;
using Valvadex.Ipc;

using Plugin.CurrentActivity;

using Activity = Android.App.Activity;
using Valvadex.Droid.Native;
using Android.Content;
using BaseActivity = Valvadex.Droid.MainActivity;

namespace Valvadex.Core.Droid
{
    [Android.App.Application]

    public class MainApplication : Android.App.Application, Android.App.Application.IActivityLifecycleCallbacks, IBackgroundServiceResponser

    {
        /// <summary>
        /// Set by BaseActivity.OnCreate the first time an activity is created; null until then.
        /// </summary>
        public IBluetoothLowEnergyAdapter BleAdapter { get; set; }

        /// <summary>
        /// The constructor form Xamarin.Android uses to create the managed wrapper for the Java
        /// application object.
        /// </summary>
        public MainApplication(System.IntPtr handle, JniHandleOwnership transer)
          :base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            RegisterActivityLifecycleCallbacks(this);
            // Subscriptions are made once per process here, so requests are handled whichever
            // activity is showing.
            RegisterBackgroundServiceRequestListener();
        }

        public override void OnTerminate()
        {
            base.OnTerminate();

            UnregisterActivityLifecycleCallbacks(this);
            UnRegisterBackgroundServiceRequestListener();
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity)
        {
            // Destroying an activity of the aliased BaseActivity type stops the run-monitor
            // service named by that activity's TypeOfRunMonitor.
            if (activity is BaseActivity baseActivity)
            {
                var runningMonitorService = new Intent(baseActivity, baseActivity.TypeOfRunMonitor);
                StopService(runningMonitorService);
            }
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        {
        }

        public void RegisterBackgroundServiceRequestListener()
        {
            // A null source filter accepts the message from any IBackgroundServiceRequester
            // sender.
            MessagingCenter.Subscribe<IBackgroundServiceRequester>(this, "StateBackgroundService", OnRequestBackgroundServiceState, null);
            MessagingCenter.Subscribe<IBackgroundServiceRequester>(this, "StartBackgroundService", OnRequestBackgroundServiceStart, null);
            MessagingCenter.Subscribe<IBackgroundServiceRequester>(this, "FinishBackgroundService", OnRequestBackgroundServiceFinish, null);
        }

        public void UnRegisterBackgroundServiceRequestListener()
        {
            MessagingCenter.Unsubscribe<IBackgroundServiceRequester>(this, "StateBackgroundService");
            MessagingCenter.Unsubscribe<IBackgroundServiceRequester>(this, "StartBackgroundService");
            MessagingCenter.Unsubscribe<IBackgroundServiceRequester>(this, "FinishBackgroundService");
        }

        public void OnRequestBackgroundServiceState(IBackgroundServiceRequester backgroundServiceResponser)
        {
            ResponseBackgroundServiceState();
        }

        public void OnRequestBackgroundServiceStart(IBackgroundServiceRequester backgroundServiceResponser)
        {
            // The service is started only when the state is StateOff, and that branch sends no
            // reply here. In any other state a StartedBackgroundService reply goes out
            // immediately.
            if (RunningMonitorService.BackgroundState == BackgroundServiceConsts.State.StateOff)
            {
                // The current activity must be of the aliased BaseActivity type, otherwise this
                // cast throws InvalidCastException. It only supplies the service type; the Intent
                // itself uses the application context.
                var baseActivity = (BaseActivity)Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
                var runningMonitorService = new Intent(Android.App.Application.Context, baseActivity.TypeOfRunMonitor);
                StartService(runningMonitorService);
            }
            else
            {
                ResponseBackgroundServiceStarted();
            }
        }

        public void OnRequestBackgroundServiceFinish(IBackgroundServiceRequester backgroundServiceResponser)
        {
            // Mirrors the start handler: the service is stopped only when the state is StateOn,
            // and otherwise FinishedBackgroundService is sent at once.
            if (RunningMonitorService.BackgroundState == BackgroundServiceConsts.State.StateOn)
            {
                var baseActivity = (BaseActivity)Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
                var runningMonitorService = new Intent(Android.App.Application.Context, baseActivity.TypeOfRunMonitor);
                StopService(runningMonitorService);
            }
            else
            {
                ResponseBackgroundServiceFinished();
            }
        }

        public void ResponseBackgroundServiceState()
        {
            // Sends the current BackgroundState as the message argument, so requesters get the
            // state without the service being touched.
            MessagingCenter.Send<IBackgroundServiceResponser, BackgroundServiceConsts.State>(this, "StatedBackgroundService", RunningMonitorService.BackgroundState);
        }

        public void ResponseBackgroundServiceStarted()
        {
            MessagingCenter.Send<IBackgroundServiceResponser>(this, "StartedBackgroundService"); 

        }
        public void ResponseBackgroundServiceFinished()
        {
            MessagingCenter.Send<IBackgroundServiceResponser>(this, "FinishedBackgroundService"); 
        }
    }
}
