/*
 * Holds one sample of running metrics, written for example as an element of
 * BeanDetailedRunningRecord.Metrics. Every property is nullable, so a sample can carry any subset
 * of values, and under default Json.NET settings an unset one is written as null rather than
 * omitted. Opt-in serialization writes only the members marked with JsonProperty, under the
 * camel-case names shown. Several measures come as a combined value plus Left and Right variants.
 */
using Newtonsoft.Json;

namespace BranoLia.Bean.Pair
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanRunningMetric
    {
        /// <summary>
        /// Unlike BeanRunningLocation, even the state and the registration time are nullable here,
        /// so a sample need not carry them.
        /// </summary>
        [JsonProperty("state")]
        public int? State { get; set; }

        [JsonProperty("isVirtual")]
        public bool? IsVirtual { get; set; }

        /// <summary>
        /// This and the three time fields below are longs, matching the time fields of
        /// BeanRunningLocation.
        /// </summary>
        [JsonProperty("registeredTime")]
        public long? RegisteredTime { get; set; }

        [JsonProperty("totalTime")]
        public long? TotalTime { get; set; }

        [JsonProperty("activityTime")]
        public long? ActivityTime { get; set; }

        [JsonProperty("runningTime")]
        public long? RunningTime { get; set; }

        [JsonProperty("recordingTime")]
        public long? RecordingTime { get; set; }

        [JsonProperty("stepCount")]
        public int? StepCount { get; set; }

        [JsonProperty("cadence")]
        public float? Cadence { get; set; }

        [JsonProperty("stepLength")]
        public float? StepLength { get; set; }

        [JsonProperty("forwardStance")]
        public float? ForwardStance { get; set; }

        [JsonProperty("forwardFlight")]
        public float? ForwardFlight { get; set; }

        [JsonProperty("overStride")]
        public float? OverStride { get; set; }

        [JsonProperty("stepWidth")]
        public float? StepWidth { get; set; }

        [JsonProperty("stepAngle")]
        public float? StepAngle { get; set; }

        [JsonProperty("headAngle")]
        public float? HeadAngle { get; set; }

        [JsonProperty("verticalOscillation")]
        public float? VerticalOscillation { get; set; }

        /// <summary>
        /// The Left and Right variants are set independently; nothing in the class derives the
        /// combined value from them or checks that they agree.
        /// </summary>
        [JsonProperty("verticalOscillationLeft")]
        public float? VerticalOscillationLeft { get; set; }

        [JsonProperty("verticalOscillationRight")]
        public float? VerticalOscillationRight { get; set; }

        [JsonProperty("verticalOscillationStance")]
        public float? VerticalOscillationStance { get; set; }

        [JsonProperty("verticalOscillationFlight")]
        public float? VerticalOscillationFlight { get; set; }

        [JsonProperty("contactTime")]
        public float? ContactTime { get; set; }

        [JsonProperty("contactTimeLeft")]
        public float? ContactTimeLeft { get; set; }

        [JsonProperty("contactTimeRight")]
        public float? ContactTimeRight { get; set; }

        [JsonProperty("flightTime")]
        public float? FlightTime { get; set; }

        [JsonProperty("flightTimeLeft")]
        public float? FlightTimeLeft { get; set; }

        [JsonProperty("flightTimeRight")]
        public float? FlightTimeRight { get; set; }

        /// <summary>
        /// Stored as given; the class computes no ratio from the contact and flight times above.
        /// </summary>
        [JsonProperty("contactFlightRatio")]
        public float? ContactFlightRatio { get; set; }

        [JsonProperty("contactFlightRatioLeft")]
        public float? ContactFlightRatioLeft { get; set; }

        [JsonProperty("contactFlightRatioRight")]
        public float? ContactFlightRatioRight { get; set; }

        [JsonProperty("maxLoad")]
        public float? MaxLoad { get; set; }

        [JsonProperty("maxLoadLeft")]
        public float? MaxLoadLeft { get; set; }

        [JsonProperty("maxLoadRight")]
        public float? MaxLoadRight { get; set; }

        [JsonProperty("impact")]
        public float? Impact { get; set; }

        [JsonProperty("balance")]
        public float? Balance { get; set; }

        [JsonProperty("stability")]
        public float? Stability { get; set; }

        [JsonProperty("stabilityLeft")]
        public float? StabilityLeft { get; set; }

        [JsonProperty("stabilityRight")]
        public float? StabilityRight { get; set; }

        [JsonProperty("legStiffness")]
        public float? LegStiffness { get; set; }

        /// <summary>
        /// HeartRate is an integer, unlike the float measures above.
        /// </summary>
        [JsonProperty("heartRate")]
        public int? HeartRate { get; set; }
    }
}
