/*
 * Converts bean objects into the app's domain models by copying each property across under the
 * same name. Each conversion is an extension method on one bean type and builds a new domain
 * object in a single object initializer, so no state is shared between calls and they can be made
 * in any order. Most methods pass values through unchanged; the running record conversion is the
 * one that fills a default, turns its text UUID into bytes and sets flags of its own. Only the
 * Strava link conversion accepts a null bean; the others read a property of their argument
 * straight away and throw a NullReferenceException on null.
 */
using Valvadex.Core.Models.Domains;
using Valvadex.Models.Domains;
using BranoLia.Bean.Pair;
using BranoLia.Bean.Response;
using System;

namespace Valvadex.Support.Extensions
{
    /// <summary>
    /// Holder for the extension methods, called as beanUser.ToUser() and so on; it keeps no fields
    /// of its own.
    /// </summary>
    public static class BeanToDomainExtension
    {
        /// <summary>
        /// Field-for-field copy of the user profile, including the verification flags, the server
        /// timestamps, the best race times and the five score values; nothing is converted or
        /// checked, so whatever the bean holds, nulls in nullable members included, reaches the
        /// User unchanged.
        /// </summary>
        public static User ToUser(this BeanUser beanUser)
        {
            return new User
            {
                Email = beanUser.Email,
                Phone = beanUser.Phone,
                Type = beanUser.Type,
                IsEmailVerified = beanUser.IsEmailVerified,
                IsPhoneVerified = beanUser.IsPhoneVerified,
                FirstName = beanUser.FirstName,
                LastName = beanUser.LastName,
                Role = beanUser.Role,
                UUID = beanUser.UUID,
                IsEnabled = beanUser.IsEnabled,
                Gender = beanUser.Gender,
                Height = beanUser.Height,
                Weight = beanUser.Weight,
                ServerUpdatedTime = beanUser.ServerUpdatedTime,
                ServerRegisteredTime = beanUser.ServerRegisteredTime,
                Age = beanUser.Age,
                DateOfBirth = beanUser.DateOfBirth,
                Country = beanUser.Country,
                City = beanUser.City,
                Best5km = beanUser.Best5km,
                Best10km = beanUser.Best10km,
                BestHalf = beanUser.BestHalf,
                BestFull = beanUser.BestFull,
                ScoreSpeed = beanUser.ScoreSpeed,
                ScorePosture = beanUser.ScorePosture,
                ScoreBalance = beanUser.ScoreBalance,
                ScoreImpact = beanUser.ScoreImpact,
                ScorePersistence = beanUser.ScorePersistence
            };
        }

        /// <summary>
        /// Converts a running record bean; the explicit (long?) cast on EnabledTts is the only
        /// numeric conversion, and the remaining metric fields are copied one to one under matching
        /// names.
        /// </summary>
        public static RunningRecord ToRunningRecord(this BeanRunningRecord beanRunningRecord)
        {
            // A null LocalIndex becomes -1, so the result never holds null there. A null or empty
            // UUID gives null UuidBytes; otherwise Guid.Parse must succeed or a FormatException is
            // thrown, and ToByteArray yields 16 bytes whose first three groups are stored
            // little-endian, so the bytes do not follow the order of the text. Uploaded and
            // Finished are set true for every converted record, regardless of the bean's contents.
            return new RunningRecord()
            {
                LocalIndex = beanRunningRecord.LocalIndex ?? -1,
                Index = beanRunningRecord.Index,
                Title = beanRunningRecord.Title,
                Comment = beanRunningRecord.Comment,
                Indoor = beanRunningRecord.Indoor,
                RegisteredTime = beanRunningRecord.RegisteredTime,
                TotalTime = beanRunningRecord.TotalTime,
                ActivityTime = beanRunningRecord.ActivityTime,
                RunningTime = beanRunningRecord.RunningTime,
                RecordingTime = beanRunningRecord.RecordingTime,
                Height = beanRunningRecord.Height,
                Weight = beanRunningRecord.Weight,
                Distance = beanRunningRecord.Distance,
                Duration = beanRunningRecord.Duration,
                Pace = beanRunningRecord.Pace,
                Speed = beanRunningRecord.Speed,
                Calories = beanRunningRecord.Calories,
                StepCount = beanRunningRecord.StepCount,
                Altitude = beanRunningRecord.Altitude,
                Cadence = beanRunningRecord.Cadence,
                StepLength = beanRunningRecord.StepLength,
                ForwardStance = beanRunningRecord.ForwardStance,
                ForwardFlight = beanRunningRecord.ForwardFlight,
                OverStride = beanRunningRecord.OverStride,
                StepWidth = beanRunningRecord.StepWidth,
                StepAngle = beanRunningRecord.StepAngle,
                HeadAngle = beanRunningRecord.HeadAngle,
                VerticalOscillation = beanRunningRecord.VerticalOscillation,
                VerticalOscillationLeft = beanRunningRecord.VerticalOscillationLeft,
                VerticalOscillationRight = beanRunningRecord.VerticalOscillationRight,
                VerticalOscillationStance = beanRunningRecord.VerticalOscillationStance,
                VerticalOscillationFlight = beanRunningRecord.VerticalOscillationFlight,
                ContactTime = beanRunningRecord.ContactTime,
                ContactTimeLeft = beanRunningRecord.ContactTimeLeft,
                ContactTimeRight = beanRunningRecord.ContactTimeRight,
                FlightTime = beanRunningRecord.FlightTime,
                FlightTimeLeft = beanRunningRecord.FlightTimeLeft,
                FlightTimeRight = beanRunningRecord.FlightTimeRight,
                ContactFlightRatio = beanRunningRecord.ContactFlightRatio,
                ContactFlightRatioLeft = beanRunningRecord.ContactFlightRatioLeft,
                ContactFlightRatioRight = beanRunningRecord.ContactFlightRatioRight,
                MaxLoad = beanRunningRecord.MaxLoad,
                MaxLoadLeft = beanRunningRecord.MaxLoadLeft,
                MaxLoadRight = beanRunningRecord.MaxLoadRight,
                Impact = beanRunningRecord.Impact,
                Balance = beanRunningRecord.Balance,
                Stability = beanRunningRecord.Stability,
                StabilityLeft = beanRunningRecord.StabilityLeft,
                StabilityRight = beanRunningRecord.StabilityRight,
                LegStiffness = beanRunningRecord.LegStiffness,
                HeartRate = beanRunningRecord.HeartRate,
                EnabledTts = (long?)beanRunningRecord.EnabledTts,
                Record_5km = beanRunningRecord.Record_5km,
                Record_10km = beanRunningRecord.Record_10km,
                Record_half = beanRunningRecord.Record_half,
                Record_full = beanRunningRecord.Record_full,
                UpdatedTime = beanRunningRecord.UpdatedTime,
                UuidBytes = string.IsNullOrEmpty(beanRunningRecord.UUID) ? null : Guid.Parse(beanRunningRecord.UUID).ToByteArray(),
                Uploaded = true,
                Finished = true
            };
        }

        /// <summary>
        /// Copies one running metric sample with the same gait fields as the record conversion
        /// (cadence, contact and flight times, load, stability and so on) plus State and IsVirtual;
        /// unlike ToRunningRecord it sets no defaults or flags and carries no distance, pace or
        /// calories.
        /// </summary>
        public static RunningMetric ToRunningMetric(this BeanRunningMetric runningMetric)
        {
            return new RunningMetric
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
        /// Copies one location sample: its Type, the five timing values, the position with altitude
        /// and accuracy, and the speed, pace, distance and calories stored with it; every value
        /// passes through unchanged.
        /// </summary>
        public static RunningLocation ToRunningLocation(this BeanRunningLocation runningLocation)
        {
            return new RunningLocation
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
        /// Returns null for a null bean instead of throwing, which works because an extension
        /// method can be called on a null reference, so callers need no check of their own. The
        /// fully qualified return type pins LinkedStrava to Valvadex.Models.Domains, one of the two
        /// domain namespaces imported above.
        /// </summary>
        public static Valvadex.Models.Domains.LinkedStrava ToLinkedStrava(this BeanLinkedStrava beanLinkedStrava)
        {
            return beanLinkedStrava != null
                ? new Valvadex.Models.Domains.LinkedStrava
                {
                    ActivityId = beanLinkedStrava.ActivityId,
                    LastSyncedTime = beanLinkedStrava.LastSyncedTime
                }
                : null;
        }

        /// <summary>
        /// Straight copy of all five notice fields; unlike ToLinkedStrava, a null bean here throws
        /// a NullReferenceException when its Id is read.
        /// </summary>
        public static Notice ToNotice(this BeanNotice beanNotice)
        {
            return new Notice
            {
                Id = beanNotice.Id,
                Title = beanNotice.Title,
                Content = beanNotice.Content,
                CreatedAt = beanNotice.CreatedAt,
                Type = beanNotice.Type
            };
        }
    }
}
