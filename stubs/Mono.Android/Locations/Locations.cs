// Stand-in for Mono.Android's Android.Locations (not served here): a GPS provider fed from the track file named by VALVADEX_GPS_TRACK (lines "lat,lon[,altitude]", one fix per second).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.OS;

namespace Android.Locations
{
    /// <summary>
    /// Replays a track file as GPS fixes. The first listener to request updates, when no replay is
    /// running and the environment variable names an existing file, loads its non-blank lines that
    /// do not start with #. A timer then turns the next line into a Location and posts it to all
    /// listeners on the main handler. Removing the last listener stops the timer, and the replay
    /// ends at the last line without looping.
    /// </summary>
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        private double _altitude;

        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double Altitude
        {
            get => _altitude;
            set
            {
                _altitude = value;
                HasAltitude = true;
            }
        }

        public bool HasAltitude { get; private set; }

        // Milliseconds since the Unix epoch.
        public long Time { get; set; }
    }

    public sealed class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        private readonly List<ILocationListener> _listeners = new List<ILocationListener>();
        private Timer _timer;
        private string[] _track;
        private int _next;

        internal LocationManager()
        {
        }

        public bool IsProviderEnabled(string provider)
        {
            // Only the gps provider counts as enabled in this stub.
            return provider == GpsProvider;
        }

        // The track is replayed from its first line whenever updates start.
        public void RequestLocationUpdates(string provider, long minTimeMs, float minDistanceM, ILocationListener listener)
        {
            // minTimeMs and minDistanceM are ignored in this stub, unlike Android, where they
            // limit how often fixes arrive.
            lock (_listeners)
            {
                _listeners.Remove(listener);
                _listeners.Add(listener);
                if (_timer != null)
                {
                    return;
                }

                var path = Environment.GetEnvironmentVariable("VALVADEX_GPS_TRACK");
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return;
                }

                _track = File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0 && !line.StartsWith("#")).ToArray();
                _next = 0;
                _timer = new Timer(_ => Tick(), null, 0, 1000);
            }
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (_listeners)
            {
                _listeners.Remove(listener);
                if (_listeners.Count == 0)
                {
                    _timer?.Dispose();
                    _timer = null;
                }
            }
        }

        private void Tick()
        {
            ILocationListener[] listeners;
            Location location;
            lock (_listeners)
            {
                if (_timer == null || _next >= _track.Length)
                {
                    return;
                }

                var parts = _track[_next++].Split(',');
                location = new Location(GpsProvider)
                {
                    Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture),
                    Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture),
                    Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                };
                if (parts.Length > 2)
                {
                    location.Altitude = double.Parse(parts[2], CultureInfo.InvariantCulture);
                }

                listeners = _listeners.ToArray();
            }

            Handler.PostToMain(() =>
            {
                foreach (var listener in listeners)
                {
                    listener.OnLocationChanged(location);
                }
            }, 0);
        }
    }
}
