/*
 * Defines a Realm-stored record of one run, holding identifiers, timing values, body measurements,
 * many nullable summary metrics and status flags. Related location and metric objects are reached
 * through Realm backlinks rather than stored here. Realm creates and fills instances through the
 * parameterless constructor, and the class has no logic of its own.
 */
using System;
using System.Linq;
using Valvadex.Models.Domains;
using Realms;

namespace Valvadex.Core.Models.Domains
{
    // ランニング記録用モデル.
    public class RunningRecord : RealmObject
    {
        /// <summary>
        /// LocalIndex is the Realm primary key, so it must be unique among stored records, while
        /// Index is a separate value that may stay null.
        /// </summary>
        [PrimaryKey]
        public long LocalIndex { get; set; }
        public long? Index { get; set; }
        public string Title { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Indoor is stored as a byte rather than a bool and is 0 on a new object.
        /// </summary>
        public byte Indoor { get; set; } = 0;
        public long RegisteredTime { get; set; }
        public long? TotalTime { get; set; }
        public long? ActivityTime { get; set; }
        public long? RunningTime { get; set; }
        public long? RecordingTime { get; set; }
        /// <summary>
        /// [Required] on a nullable type makes Realm treat the column as non-nullable, so Height,
        /// Weight, Finished and Uploaded need a value even though the C# type allows null.
        /// </summary>
        [Required]
        public float? Height { get; set; }
        [Required]
        public float? Weight { get; set; }
        public float? Distance { get; set; }
        public float? Duration { get; set; }
        public float? Pace { get; set; }
        public float? Speed { get; set; }
        public float? Calories { get; set; }
        public int? StepCount { get; set; }
        public float? Altitude { get; set; }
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
        public int? HeartRate { get; set; }
        public long? EnabledTts { get; set; }
        public float? Record_5km { get; set; }
        public float? Record_10km { get; set; }
        public float? Record_half { get; set; }
        public float? Record_full { get; set; }
        [Required]
        public bool? Finished { get; set; } 
        [Required]
        public bool? Uploaded { get; set; }
        public long? UpdatedTime { get; set; }
        public bool Loaded { get; set; } = false;
        public byte[] UuidBytes { get; set; }
        /// <summary>
        /// Realm fills Locations with every RunningLocation whose RunningRecord points at this
        /// object; it has only a getter, so links are changed from the location side.
        /// </summary>
        [Backlink(nameof(Models.Domains.RunningLocation.RunningRecord))]
        public IQueryable<RunningLocation> Locations { get; }
        [Backlink(nameof(Models.Domains.RunningMetric.RunningRecord))]
        public IQueryable<RunningMetric> Metrics { get; }
        /// <summary>
        /// Both links are null until an object is assigned.
        /// </summary>
        public LinkedStrava LinkedStrava { get; set; } = null;
        public LinkedHealthKit LinkedHealthKit { get; set; } = null;

        /// <summary>
        /// [Preserve] keeps the linker from removing this constructor, which Realm needs to create
        /// instances when reading records.
        /// </summary>
        [Preserve]
        public RunningRecord() { }
    }
}
