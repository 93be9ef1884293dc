using System.Collections.Generic;
using BranoLia.Bean;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Valvadex.Core.Models.Domains;

namespace Valvadex.Core.Models.Bean.Response
{
    /// <summary>
    /// A run with its locations and metrics, as the older generation (002) uploads and downloads it
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class V1RunningInsert : IRequestBean
    {
        /// <summary>
        /// With OptIn, only members marked with JsonProperty are written, so ToJsonString emits
        /// exactly these three keys.
        /// </summary>
        [JsonProperty("record")]
        public RunningRecord Record { get; set; }

        /// <summary>
        /// The JSON key is "locations". Renaming this property does not change the wire format.
        /// </summary>
        [JsonProperty("locations")]
        public List<RunningLocation> Locatoins { get; set; }

        [JsonProperty("metrics")]
        public List<RunningMetric> Metrics { get; set; }

        public string ToJsonString()
        {
            return JObject.FromObject(this).ToString();
        }
    }
}
