/*
 * Plain holder for one reading from the running sensor: elapsed times, speed, step count, and gait
 * measurements, several with separate left and right values. Nothing is computed here. The float?
 * fields stay null when a reading lacks that measurement, while the TimeSpan fields and StepCount
 * fall back to zero instead.
 */
using System;
using Valvadex.Support.Math;

namespace Valvadex.Models.Beans
{
    /// <summary>
    /// 센서에서 받은 한 시점의 러닝 값
    /// </summary>
    public class RunningSnapShot
    {
        public int State { get; set; }
        /// <summary>
        /// This flag is separate from Speed.IsVirtual; nothing here keeps the two in step.
        /// </summary>
        public bool IsVirtual { get; set; }
        /// <summary>
        /// Nullable, unlike the four TimeSpan fields below, so a missing timestamp shows as null
        /// rather than as a default date.
        /// </summary>
        public DateTimeOffset? RegisteredTime { get; set; }
        public TimeSpan TotalTime { get; set; }
        public TimeSpan ActivityTime { get; set; }
        public TimeSpan RunningTime { get; set; }
        public TimeSpan RecordingTime { get; set; }
        public Speed Speed { get; set; }
        /// <summary>
        /// TotalDistance and Calories are plain floats, not the Distance type that Briefing uses.
        /// </summary>
        public float? TotalDistance { get; set; }
        public float? Calories { get; set; }
        public int StepCount { get; set; }
        public float? Cadence { get; set; }
        public float? StepLength { get; set; }
        public float? ForwardStance { get; set; }
        public float? ForwardFlight { get; set; }
        public float? OverStride { get; set; }
        public float? StepWidth { get; set; }
        public float? StepAngle { get; set; }
        public float? HeadAngle { get; set; }
        public float? VerticalOscillation { get; set; }
        public float? VerticalOscillationLeft { get; set; }
        public float? VerticalOscillationRight { get; set; }
        public float? VerticalOscillationStance { get; set; }
        public float? VerticalOscillationFlight { get; set; }
        public float? ContactTime { get; set; }
        public float? ContactTimeLeft { get; set; }
        public float? ContactTimeRight { get; set; }
        public float? FlightTime { get; set; }
        public float? FlightTimeLeft { get; set; }
        public float? FlightTimeRight { get; set; }
        public float? ContactFlightRatio { get; set; }
        public float? ContactFlightRatioLeft { get; set; }
        public float? ContactFlightRatioRight { get; set; }
        public float? MaxLoad { get; set; }
        public float? MaxLoadLeft { get; set; }
        public float? MaxLoadRight { get; set; }
        public float? Impact { get; set; }
        public float? Balance { get; set; }
        public float? Stability { get; set; }
        public float? StabilityLeft { get; set; }
        public float? StabilityRight { get; set; }
        public float? LegStiffness { get; set; }
    }
}
