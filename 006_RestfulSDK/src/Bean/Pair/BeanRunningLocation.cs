/*
 * One location point of a run, written under the JSON names shown, for example as an element of
 * BeanDetailedRunningRecord.Locations; unlike the request beans it has no ToJsonString of its own.
 */
using Newtonsoft.Json;

namespace BranoLia.Bean.Pair
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanRunningLocation
    {
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("registeredTime")]
        public long RegisteredTime { get; set; }

        /// <summary>
        /// Type and RegisteredTime are plain values, so they read 0 when never set; this and every
        /// property below is nullable, and an unset one is written as null under default Json.NET
        /// settings rather than left out.
        /// </summary>
        [JsonProperty("totalTime")]
        public long? TotalTime { get; set; }

        [JsonProperty("activityTime")]
        public long? ActivityTime { get; set; }

        [JsonProperty("runningTime")]
        public long? RunningTime { get; set; }

        [JsonProperty("recordingTime")]
        public long? RecordingTime { get; set; }

        [JsonProperty("latitude")]
        public double? Latitude { get; set; }

        [JsonProperty("longitude")]
        public double? Longitude { get; set; }

        [JsonProperty("altitude")]
        public double? Altitude { get; set; }

        [JsonProperty("accuracy")]
        public double? Accuracy { get; set; }

        [JsonProperty("speed")]
        public float? Speed { get; set; }

        [JsonProperty("pace")]
        public float? Pace { get; set; }

        [JsonProperty("distance")]
        public float? Distance { get; set; }

        [JsonProperty("calories")]
        public float? Calories { get; set; }
    }
}
