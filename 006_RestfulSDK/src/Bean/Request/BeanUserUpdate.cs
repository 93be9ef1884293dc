/*
 * Profile update body. Only JsonProperty members are serialized, and ToJsonString writes them as
 * indented JSON through JObject. Unset nullable fields go out as JSON null rather than being left
 * out, because no NullValueHandling is set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BranoLia.Bean.Request
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanUserUpdate : IRequestBean
    {
        [JsonProperty("uuid")]
        public string UUID { get; set; }

        [JsonProperty("age")]
        public int? Age { get; set; }

        [JsonProperty("dateOfBirth")]
        public string DateOfBirth { get; set; }

        [JsonProperty("height")]
        public float? Height { get; set; }

        [JsonProperty("weight")]
        public float? Weight { get; set; }

        [JsonProperty("gender")]
        public bool? Gender { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        public string ToJsonString()
        {
            return JObject.FromObject(this).ToString();
        }
    }
}
