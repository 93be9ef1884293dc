/*
 * One position sample with its timestamps and speed. The coordinates default to NaN, and a NaN
 * latitude marks a virtual point. DistanceTo gives the great-circle distance between two samples
 * in meters.
 */
using System;
using Valvadex.Support.Math;

namespace Valvadex.Models.Beans
{
    /// <summary>
    /// 위치 정보 하나, 위도가 NaN이면 가상 위치
    /// </summary>
    public class GeoPoint
    {
        private const double EarthRadius = 6371008.8;

        public double Latitude { get; set; } = double.NaN;
        public double Longitude { get; set; } = double.NaN;
        public double Altitude { get; set; } = double.NaN;
        public double Accuracy { get; set; } = double.NaN;
        public DateTimeOffset RegisteredTime { get; set; }
        public TimeSpan TotalTime { get; set; }
        public TimeSpan ActivityTime { get; set; }
        public TimeSpan RunningTime { get; set; }
        public TimeSpan RecordingTime { get; set; }
        public Speed Speed { get; set; }

        /// <summary>
        /// 다른 위치까지의 거리 (미터, 하버사인)
        /// </summary>
        public double DistanceTo(GeoPoint other)
        {
            // Degrees are converted to radians, because the haversine formula and Math.Sin and
            // Math.Cos work on radians.
            var lat1 = Latitude * System.Math.PI / 180.0;
            var lat2 = other.Latitude * System.Math.PI / 180.0;
            var dLat = lat2 - lat1;
            var dLon = (other.Longitude - Longitude) * System.Math.PI / 180.0;
            // a is the haversine of the central angle. For two points 0.01° of latitude apart on
            // one meridian it gives about 1112 m.
            var a = System.Math.Sin(dLat / 2) * System.Math.Sin(dLat / 2)
                    + System.Math.Cos(lat1) * System.Math.Cos(lat2) * System.Math.Sin(dLon / 2) * System.Math.Sin(dLon / 2);
            // Min(1.0, ...) keeps rounding from pushing Asin's argument above 1, which would give
            // NaN. If either point has a NaN coordinate, the result is NaN anyway.
            return 2 * EarthRadius * System.Math.Asin(System.Math.Min(1.0, System.Math.Sqrt(a)));
        }
    }
}
