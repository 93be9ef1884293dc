/*
 * Immutable point on a HealthKit workout route, with all five values set once in the constructor
 * and exposed through getter-only properties. Unlike GeoPoint, its coordinates have no NaN
 * defaults and its time is a long.
 */
namespace Valvadex.Models.HealthKit
{
    /// <summary>
    /// HealthKit 운동 경로의 위치 하나
    /// </summary>
    public class HealthKitLocationInfo
    {
        public double Latitude { get; }
        public double Longitude { get; }
        public double Altitude { get; }
        public double Accuracy { get; }
        public long RegisteredTime { get; }

        public HealthKitLocationInfo(double latitude, double longitude, double altitude, double accuracy, long registeredTime)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
            Accuracy = accuracy;
            RegisteredTime = registeredTime;
        }
    }
}
