/*
 * Converts stored domain objects into the bean types used for transfer, with one extension method
 * per domain type. Most methods are flat property copies with no null check on their argument. The
 * detailed record conversion is the only one that touches the database. It opens a Realm instance,
 * gathers the metrics and locations whose RunningRecord link points at the given record, and
 * converts the record and each child through the other methods here. The result therefore holds
 * plain beans rather than live database objects.
 */
using System;
using System.Linq;
using BranoLia.Bean.Pair;
using BranoLia.Bean.Response;
using Valvadex.Core.Models.Domains;
using Valvadex.Models.Domains;
using Realms;
using Notice = Valvadex.Core.Models.Domains.Notice;

namespace Valvadex.Support.Extensions
{
    /// <summary>
    /// Being a static class, every method here is an extension called on a domain object, for
    /// example record.ToBeanRunningRecord().
    /// </summary>
    public static class DomainToBeanExtension
    {
        public static BeanDetailedRunningRecord ToBeanDetailedRunningRecord(this RunningRecord runningRecord)
        {
            // The instance is disposed when the method returns. The children are converted to
            // beans before then, so nothing in the result depends on it.
            using var realm = Realm.GetInstance();
            // The record is converted first, then the metric and location queries run; each query
            // filters all rows of its type by the record link.
            return new BeanDetailedRunningRecord
            {
                Record = runningRecord.ToBeanRunningRecord(),
                Metrics = realm.All<RunningMetric>().Where(metric => metric.RunningRecord == runningRecord).ToList()
                    .Select(metric => metric.ToBeanRunningMetric()).ToList(),
                Locations = realm.All<RunningLocation>().Where(location => location.RunningRecord == runningRecord).ToList()
                    .Select(location => location.ToBeanRunningLocation()).ToList()
            };
        }
        
        /// <summary>
        /// Copies every scalar field of the record one to one; the only conversions are EnabledTts
        /// and the UUID.
        /// </summary>
        public static BeanRunningRecord ToBeanRunningRecord(this RunningRecord runningRecord)
        {
            // EnabledTts is tested with an empty property pattern, so null stays null and any
            // other value is cast to uint?. UUID is built with new Guid(byte[]), which throws on
            // null and on anything but exactly 16 bytes. It is then rendered in the default
            // lowercase hyphenated form using .NET's byte order, where the first three groups are
            // read little-endian.
            return new BeanRunningRecord
            {
                Index = runningRecord.Index,
                Title = runningRecord.Title,
                Comment = runningRecord.Comment,
                Indoor = runningRecord.Indoor,
                RegisteredTime = runningRecord.RegisteredTime,
                TotalTime =runningRecord.TotalTime,
                ActivityTime = runningRecord.ActivityTime,
                RunningTime = runningRecord.RunningTime,
                RecordingTime = runningRecord.RecordingTime,
                Height = runningRecord.Height,
                Weight = runningRecord.Weight,
                Distance = runningRecord.Distance,
                Duration = runningRecord.Duration,
                Pace = runningRecord.Pace,
                Speed = runningRecord.Speed,
                Calories = runningRecord.Calories,
                StepCount = runningRecord.StepCount,
                Altitude = runningRecord.Altitude,
                Cadence = runningRecord.Cadence,
                StepLength = runningRecord.StepLength,
                ForwardStance = runningRecord.ForwardStance,
                ForwardFlight = runningRecord.ForwardFlight,
                OverStride = runningRecord.OverStride,
                StepWidth = runningRecord.StepWidth,
                StepAngle = runningRecord.StepAngle,
                HeadAngle = runningRecord.HeadAngle,
                VerticalOscillation = runningRecord.VerticalOscillation,
                VerticalOscillationLeft = runningRecord.VerticalOscillationLeft,
                VerticalOscillationRight = runningRecord.VerticalOscillationRight,
                VerticalOscillationStance = runningRecord.VerticalOscillationStance,
                VerticalOscillationFlight = runningRecord.VerticalOscillationFlight,
                ContactTime = runningRecord.ContactTime,
                ContactTimeLeft = runningRecord.ContactTimeLeft,
                ContactTimeRight = runningRecord.ContactTimeRight,
                FlightTime = runningRecord.FlightTime,
                FlightTimeLeft = runningRecord.FlightTimeLeft,
                FlightTimeRight = runningRecord.FlightTimeRight,
                ContactFlightRatio = runningRecord.ContactFlightRatio,
                ContactFlightRatioLeft = runningRecord.ContactFlightRatioLeft,
                ContactFlightRatioRight = runningRecord.ContactFlightRatioRight,
                MaxLoad = runningRecord.MaxLoad,
                MaxLoadLeft = runningRecord.MaxLoadLeft,
                MaxLoadRight = runningRecord.MaxLoadRight,
                Impact = runningRecord.Impact,
                Balance = runningRecord.Balance,
                Stability = runningRecord.Stability,
                StabilityLeft = runningRecord.StabilityLeft,
                StabilityRight = runningRecord.StabilityRight,
                LegStiffness = runningRecord.LegStiffness,
                HeartRate = runningRecord.HeartRate,
                EnabledTts = runningRecord.EnabledTts is { } ? (uint?) runningRecord.EnabledTts : null,
                Record_5km = runningRecord.Record_5km,
                Record_10km = runningRecord.Record_10km,
                Record_half = runningRecord.Record_half,
                Record_full = runningRecord.Record_full,
                UpdatedTime = runningRecord.UpdatedTime,
                UUID = new Guid(runningRecord.UuidBytes).ToString()
            };
        }

        /// <summary>
        /// Copies the per-sample fields of one metric. The bean carries no link to its record, so
        /// grouping depends on the BeanDetailedRunningRecord that holds it.
        /// </summary>
        public static BeanRunningMetric ToBeanRunningMetric(this RunningMetric runningMetric)
        {
            return new BeanRunningMetric
            {
                State = runningMetric.State,
                IsVirtual = runningMetric.IsVirtual,
                RegisteredTime = runningMetric.RegisteredTime,
                TotalTime = runningMetric.TotalTime,
                ActivityTime = runningMetric.ActivityTime,
                RunningTime = runningMetric.RunningTime,
                RecordingTime = runningMetric.RecordingTime,
                StepCount = runningMetric.StepCount,
                Cadence = runningMetric.Cadence,
                StepLength = runningMetric.StepLength,
                ForwardStance = runningMetric.ForwardStance,
                ForwardFlight = runningMetric.ForwardFlight,
                OverStride = runningMetric.OverStride,
                StepWidth = runningMetric.StepWidth,
                StepAngle = runningMetric.StepAngle,
                HeadAngle = runningMetric.HeadAngle,
                VerticalOscillation = runningMetric.VerticalOscillation,
                VerticalOscillationLeft = runningMetric.VerticalOscillationLeft,
                VerticalOscillationRight = runningMetric.VerticalOscillationRight,
                VerticalOscillationStance = runningMetric.VerticalOscillationStance,
                VerticalOscillationFlight = runningMetric.VerticalOscillationFlight,
                ContactTime = runningMetric.ContactTime,
                ContactTimeLeft = runningMetric.ContactTimeLeft,
                ContactTimeRight = runningMetric.ContactTimeRight,
                FlightTime = runningMetric.FlightTime,
                FlightTimeLeft = runningMetric.FlightTimeLeft,
                FlightTimeRight = runningMetric.FlightTimeRight,
                ContactFlightRatio = runningMetric.ContactFlightRatio,
                ContactFlightRatioLeft = runningMetric.ContactFlightRatioLeft,
                ContactFlightRatioRight = runningMetric.ContactFlightRatioRight,
                MaxLoad = runningMetric.MaxLoad,
                MaxLoadLeft = runningMetric.MaxLoadLeft,
                MaxLoadRight = runningMetric.MaxLoadRight,
                Impact = runningMetric.Impact,
                Balance = runningMetric.Balance,
                Stability = runningMetric.Stability,
                StabilityLeft = runningMetric.StabilityLeft,
                StabilityRight = runningMetric.StabilityRight,
                LegStiffness = runningMetric.LegStiffness,
                HeartRate = runningMetric.HeartRate
            };
        }

        /// <summary>
        /// Copies one location sample: its position, altitude and accuracy, along with the speed,
        /// pace, distance and calorie values stored with it. Like metrics, it has no link back to
        /// its record.
        /// </summary>
        public static BeanRunningLocation ToBeanRunningLocation(this RunningLocation runningLocation)
        {
            return new BeanRunningLocation
            {
                Type = runningLocation.Type,
                RegisteredTime = runningLocation.RegisteredTime,
                TotalTime = runningLocation.TotalTime,
                ActivityTime = runningLocation.ActivityTime,
                RunningTime = runningLocation.RunningTime,
                RecordingTime = runningLocation.RecordingTime,
                Latitude = runningLocation.Latitude,
                Longitude = runningLocation.Longitude,
                Altitude = runningLocation.Altitude,
                Accuracy = runningLocation.Accuracy,
                Speed = runningLocation.Speed,
                Pace = runningLocation.Pace,
                Distance = runningLocation.Distance,
                Calories = runningLocation.Calories
            };
        }

        /// <summary>
        /// Copies only the remote activity id and the last sync time; the bean has no reference to
        /// the record it belongs to.
        /// </summary>
        public static BeanLinkedStrava ToBeanLinkedStrava(this LinkedStrava linkedStrava)
        {
            return new BeanLinkedStrava
            {
                ActivityId = linkedStrava.ActivityId,
                LastSyncedTime = linkedStrava.LastSyncedTime
            };
        }

        /// <summary>
        /// Same shape as the method above: the workout UUID and last sync time are copied, and
        /// nothing else.
        /// </summary>
        public static BeanLinkedHealthKit ToBeanLinkedHealthKit(this LinkedHealthKit linkedHealthKit)
        {
            return new BeanLinkedHealthKit
            {
                WorkoutUUID = linkedHealthKit.WorkoutUUID,
                LastSyncedTime = linkedHealthKit.LastSyncedTime
            };
        }

        /// <summary>
        /// The alias at the top of the file makes Notice here mean the Core domain type, so this
        /// method extends that class rather than any other Notice in scope.
        /// </summary>
        public static BeanNotice ToBeanNotice(this Notice notice)
        {
            return new BeanNotice()
            {
                Id = notice.Id,
                Title = notice.Title,
                Content = notice.Content,
                CreatedAt = notice.CreatedAt,
                Type = notice.Type,
            };
        }
    }
}
