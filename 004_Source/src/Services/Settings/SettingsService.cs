/*
 * Opens the system location or Bluetooth settings screens by starting their settings intent
 * actions from the Xamarin.Forms context, keeping no state.
 */
using Android.Content;
using Valvadex.Services.Settings;

namespace Valvadex.Droid.Services.Settings
{
    public class SettingsService : ISettingsService
    {
        public void OpenLocationSettings()
        {
            Xamarin.Forms.Forms.Context.StartActivity(new Intent("android.settings.LOCATION_SOURCE_SETTINGS"));
        }

        public void OpenBluetoothSettings()
        {
            Xamarin.Forms.Forms.Context.StartActivity(new Intent("android.settings.BLUETOOTH_SETTINGS"));
        }
    }
}
