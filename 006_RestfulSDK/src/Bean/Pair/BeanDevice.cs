/*
 * Describes a paired device as a request body: uuid, model number, firmware, optional head-angle
 * adjustment and registered flag. ToJsonString turns it into indented JSON through a JObject, and
 * an unset AdjustHeadAngle is written as null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BranoLia.Bean.Pair
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanDevice : IRequestBean
    {
        [JsonProperty("uuid")]
        public string UUID { get; set; }

        [JsonProperty("model")]
        public int Model { get; set; }

        [JsonProperty("firmware")]
        public string Firmware { get; set; }

        [JsonProperty("adjustHeadAngle")]
        public float? AdjustHeadAngle { get; set; }

        [JsonProperty("registered")]
        public bool Registered { get; set; }

        public string ToJsonString()
        {
            return JObject.FromObject(this).ToString();
        }
    }
}
