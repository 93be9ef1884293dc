/*
 * Bundles one running record with its lists of metric samples and location points into one JSON
 * body; opt-in serialization writes only the three marked properties, and lists left unset come
 * out as null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace BranoLia.Bean.Pair
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanDetailedRunningRecord : IRequestBean
    {
        [JsonProperty("record")]
        public BeanRunningRecord Record { get; set; }

        [JsonProperty("metrics")]
        public List<BeanRunningMetric> Metrics { get; set; }

        [JsonProperty("locations")]
        public List<BeanRunningLocation> Locations { get; set; }

        public string ToJsonString()
        {
            return JObject.FromObject(this).ToString();
        }
    }
}
