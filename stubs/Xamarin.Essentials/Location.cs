// Stand-in for Xamarin.Essentials (not served here): locations, distance maths and positions read from the GPS track file named by VALVADEX_GPS_TRACK.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum DistanceUnits
    {
        Kilometers,
        Miles
    }

    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = DateTimeOffset.UtcNow;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double? Altitude { get; set; }

        public DateTimeOffset Timestamp { get; set; }

        // Great-circle (haversine) distance on a sphere of the Earth's mean radius.
        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
        {
            const double earthRadiusKm = 6371.0;
            double Radians(double degrees) => degrees * Math.PI / 180.0;
            var dLat = Radians(locationEnd.Latitude - locationStart.Latitude);
            var dLon = Radians(locationEnd.Longitude - locationStart.Longitude);
            var a = Math.Pow(Math.Sin(dLat / 2), 2)
                + Math.Cos(Radians(locationStart.Latitude)) * Math.Cos(Radians(locationEnd.Latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
            var kilometers = earthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return units == DistanceUnits.Miles ? kilometers / 1.609344 : kilometers;
        }
    }

    public static class LocationExtensions
    {
        public static double CalculateDistance(this Location locationStart, Location locationEnd, DistanceUnits units)
        {
            return Location.CalculateDistance(locationStart, locationEnd, units);
        }
    }

    public static class Geolocation
    {
        private static readonly object _sync = new object();
        private static string _trackPath;
        private static List<Location> _track;
        private static DateTimeOffset _trackStart;

        // Track file: one position a second, lines "latitude,longitude[,altitude]" (invariant culture); blank lines and lines
        // starting with '#' are skipped. The first position is the one at the first request; after the last line it stays there.
        public static Task<Location> GetLastKnownLocationAsync()
        {
            // No location permission or feature check is made here, unlike Xamarin.Essentials,
            // which can throw PermissionException, FeatureNotSupportedException or
            // FeatureNotEnabledException.
            lock (_sync)
            {
                var path = Environment.GetEnvironmentVariable("VALVADEX_GPS_TRACK");
                if (path != _trackPath)
                {
                    _trackPath = path;
                    _track = string.IsNullOrEmpty(path) || !File.Exists(path) ? new List<Location>() : File.ReadAllLines(path)
                        .Select(line => line.Trim())
                        .Where(line => line.Length > 0 && !line.StartsWith("#"))
                        .Select(line => line.Split(',').Select(part => double.Parse(part.Trim(), CultureInfo.InvariantCulture)).ToArray())
                        .Select(parts => new Location(parts[0], parts[1]) { Altitude = parts.Length > 2 ? parts[2] : (double?)null })
                        .ToList();
                    _trackStart = DateTimeOffset.UtcNow;
                }
                if (_track.Count == 0)
                {
                    return Task.FromResult<Location>(null);
                }
                var now = DateTimeOffset.UtcNow;
                var point = _track[(int)Math.Min((now - _trackStart).TotalSeconds, _track.Count - 1)];
                return Task.FromResult(new Location(point.Latitude, point.Longitude) { Altitude = point.Altitude, Timestamp = now });
            }
        }
    }

    public static class Geocoding
    {
        // No geocoding service on the host: no place is found.
        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
        {
            return Task.FromResult(Enumerable.Empty<Location>());
        }
    }
}
