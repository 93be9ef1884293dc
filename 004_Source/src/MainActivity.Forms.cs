/*
 * Android entry activity. It starts Xamarin.Forms and gets the BLE adapter, which is cached on
 * MainApplication so it outlives this activity. It passes the adapter to the container through
 * AndroidInitializer and loads App. A URI in the launching intent is then forwarded to App as an
 * app link.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using nexus.protocols.ble;
using Valvadex.Core.Droid;
using Xamarin.Forms.Platform.Android;

namespace Valvadex.Droid
{
    /// <summary>
    /// Listing orientation and screen-size changes makes Android deliver them to this activity
    /// instead of recreating it, so OnCreate does not run again on rotation.
    /// </summary>
    [Activity(
        Label = "SOUL FIT",
        Icon = "@drawable/icon",
        Theme = "@style/MainTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        // The running service MainApplication starts and stops for this activity.
        public System.Type TypeOfRunMonitor => typeof(Native.RunningMonitorService);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            var initializer = new AndroidInitializer();
            // If Application is not a MainApplication, the initializer's BleAdapter stays null and
            // no adapter is registered.
            if (Application is MainApplication mainApplication)
            {
                // The adapter is created only when MainApplication has none, so a recreated
                // activity reuses the existing one.
                if (mainApplication.BleAdapter == null)
                {
                    BluetoothLowEnergyAdapter.Init(this);
                    mainApplication.BleAdapter = BluetoothLowEnergyAdapter.ObtainDefaultAdapter(ApplicationContext);
                }

                initializer.BleAdapter = mainApplication.BleAdapter;
            }

            var app = new App(initializer);
            LoadApplication(app);

            // a deep link the splash screen passed on
            if (Intent?.Data is Android.Net.Uri uri)
            {
                // The Android Uri is converted through its string form. The link goes to app only
                // after LoadApplication.
                app.OnAppLinkRequestReceived(new System.Uri(uri.ToString()));
            }
        }
    }
}
