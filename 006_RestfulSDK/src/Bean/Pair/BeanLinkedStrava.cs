/*
 * Request body holding an activity id and a last-synced time, both longs; ToJsonString writes them
 * through a JObject as indented JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BranoLia.Bean.Pair
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanLinkedStrava : IRequestBean
    {
        [JsonProperty("activityId")]
        public long ActivityId { get; set; }

        [JsonProperty("lastSyncedTime")]
        public long LastSyncedTime { get; set; }

        public string ToJsonString()
        {
            return JObject.FromObject(this).ToString();
        }
    }
}
