/*
 * Answers two device-state questions by querying Android system services through the application
 * context on each call, with no cached state.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Valvadex.Services.Status;

namespace Valvadex.Droid.Services.Status
{
    public class ModuleStatusChecker: IModuleStatusChecker
    {
        public ModuleStatusChecker()
        {
            
        }

        /// <summary>
        /// Only the GPS provider's enabled flag is consulted, so GPS switched off reports Disabled
        /// even if network location is on.
        /// </summary>
        public GpsModuleStatus GetGpsModuleStatus()
        {
            var applicationContext = Application.Context;
            var locationManager = (LocationManager)applicationContext.GetSystemService(Context.LocationService);
            var isGpsEnabled = locationManager.IsProviderEnabled(LocationManager.GpsProvider);
            return isGpsEnabled
                ? GpsModuleStatus.Available
                : GpsModuleStatus.Disabled;
        }
        
        /// <summary>
        /// Mirrors the platform power-save flag, true while battery saver is active.
        /// </summary>
        public bool IsPowerSavingMode()
        {
            var applicationContext = Application.Context;
            var powerManager = (PowerManager)applicationContext.GetSystemService(Context.PowerService);
            return powerManager.IsPowerSaveMode;
        }
    }
}
