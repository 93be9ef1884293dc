/*
 * Feeds GPS fixes into BaseLocationMonitor. Initialize reports Success at once for indoor use,
 * ModuleDisabled when the GPS provider is off, and otherwise subscribes to GPS updates and starts
 * a 30-second timeout. The first fix reports Success. Each later fix, unless paused, becomes a
 * GeoPoint stamped with the four times from the shared MultilineTimeStamper. Dispose unsubscribes.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Valvadex.Models.Beans;
using Valvadex.Services.Monitor;
using Valvadex.Services.Monitor.Enum;

namespace Valvadex.Droid.Services.Monitor
{
    /// <summary>
    /// Android GPS 위치 모니터: GPS provider 의 위치를 GeoPoint 로 전달
    /// </summary>
    public class LocationMonitor : BaseLocationMonitor, ILocationListener
    {
        /// <summary>
        /// 30 * 1000 = 30000 ms before Initialize gives up with Timeout.
        /// </summary>
        private const long InitializeTimeoutMillis = 30 * 1000;
        /// <summary>
        /// Minimum time between updates. The minimum distance is passed as 0, so only this interval
        /// limits the update rate.
        /// </summary>
        private const long MinTimeMillis = 1000;

        private LocationManager _locationManager;

        public LocationMonitor(MultilineTimeStamper timeStamper) : base(timeStamper)
        {
        }

        public override void Initialize(bool isOutdoor)
        {
            base.Initialize(isOutdoor);

            // The indoor path never sets _locationManager, so the timeout and Dispose's
            // RemoveUpdates do nothing in that case.
            if (!isOutdoor)
            {
                FireInitializedEvent(LocationInitResult.Success);
                return;
            }

            _locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                FireInitializedEvent(LocationInitResult.ModuleDisabled);
                return;
            }

            _locationManager.RequestLocationUpdates(LocationManager.GpsProvider, MinTimeMillis, 0, this);
            // new Handler() binds to the calling thread's Looper, so Initialize must be called on
            // a thread that has one, such as the UI thread.
            new Handler().PostDelayed(() =>
            {
                // A null _locationManager means Dispose already ran, so no Timeout is reported
                // after disposal.
                if (!IsInitialized && _locationManager != null)
                {
                    FireInitializedEvent(LocationInitResult.Timeout);
                }
            }, InitializeTimeoutMillis);
        }

        public void OnLocationChanged(Location location)
        {
            if (!IsInitialized)
            {
                FireInitializedEvent(LocationInitResult.Success);
            }

            // Fixes that arrive while paused are dropped, not queued. Initialization above still
            // happens for them.
            if (IsPaused)
            {
                return;
            }

            FireGeoPointEvent(new GeoPoint
            {
                Latitude = location.Latitude,
                Longitude = location.Longitude,
                Altitude = location.HasAltitude ? location.Altitude : double.NaN,
                RegisteredTime = DateTimeOffset.FromUnixTimeMilliseconds(location.Time),
                TotalTime = TimeStamper.GetTotalTime(),
                ActivityTime = TimeStamper.GetActiveTime(),
                RunningTime = TimeStamper.GetRunningTime(),
                RecordingTime = TimeStamper.GetRecordTime()
            });
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        public override void Dispose()
        {
            // Interlocked.Exchange takes the manager and nulls the field in one step, so only the
            // first Dispose calls RemoveUpdates.
            System.Threading.Interlocked.Exchange(ref _locationManager, null)?.RemoveUpdates(this);
            base.Dispose();
        }
    }
}
