/*
 * Realm-stored row for one sensor sample taken during a run, keyed by Index and linked to its
 * TempRunningRecord through RunningRecord. Most of its measurement fields share names with
 * RunningSnapShot's. Every column except Index is nullable, so a sample can be stored with any
 * value missing. The record does not hold a list of these rows; it reaches them through its
 * Metrics backlink.
 */
using Realms;

namespace Valvadex.Core.Models.Domains
{
    /// <summary>
    /// 러닝 중 임시로 기록하는 센서 값, 저장할 때 RunningMetric으로 옮긴다
    /// </summary>
    public class TempRunningMetric : RealmObject
    {
        /// <summary>
        /// Primary key: Realm refuses to add a second row with the same Index unless the write is
        /// an update.
        /// </summary>
        [PrimaryKey]
        public long Index { get; set; }
        public int? State { get; set; }
        public bool? IsVirtual { get; set; }
        /// <summary>
        /// Times are raw long values that Realm stores as 64-bit integers, so any unit conversion
        /// belongs to the code that fills them.
        /// </summary>
        public long? RegisteredTime { get; set; }
        public long? TotalTime { get; set; }
        public long? ActivityTime { get; set; }
        public long? RunningTime { get; set; }
        public long? RecordingTime { get; set; }
        public int? StepCount { get; set; }
        public int? HeartRate { get; set; }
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
        /// <summary>
        /// Setting this link is what makes the row appear in TempRunningRecord.Metrics. A row with
        /// null here belongs to no record.
        /// </summary>
        public TempRunningRecord RunningRecord { get; set; }
    }
}
