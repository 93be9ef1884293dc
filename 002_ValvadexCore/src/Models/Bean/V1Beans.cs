// Request/response beans of the older generation's v1 API, written from their callers (HttpManager, view models, RealmUserExtension).
using System.Collections.Generic;
using BranoLia.Bean;
using BranoLia.Bean.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Valvadex.Core.Models.Bean
{
    /// <summary>
    /// With OptIn, only members marked [JsonProperty] are serialized. The same applies to the other
    /// beans here; members of the base bean count only if they carry the attribute themselves.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class V1UserInsert : BeanUserInsert
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class V1UserUpdate : BeanUserUpdate
    {
        [JsonProperty("index")]
        public long? Index { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class V1RunningLocationPathInsert : IRequestBean
    {
        /// <summary>
        /// JObject.FromObject follows the OptIn attribute, so the string holds only [JsonProperty]
        /// members. JToken.ToString writes the JSON indented.
        /// </summary>
        public string ToJsonString()
        {
            return JObject.FromObject(this).ToString();
        }
    }
}

namespace Valvadex.Core.Models.Bean.Response
{
    /// <summary>
    /// Sync response with three lists of record indexes. A key missing from the JSON leaves its
    /// list null rather than empty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class V1RunningSync
    {
        [JsonProperty("downloadList")]
        public List<long> DownloadList { get; set; }

        [JsonProperty("updateList")]
        public List<long> UpdateList { get; set; }

        [JsonProperty("removeList")]
        public List<long> RemoveList { get; set; }
    }
}
