/*
 * Deserialization target holding an access token with its uuid, a temporary-sign flag and host
 * details.
 */
using Newtonsoft.Json;

namespace BranoLia.Bean.Response
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanAccessInfo
    {
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("uuid")]
        public string UUID { get; set; }

        /// <summary>
        /// Plain bool, so an absent tempSigned key leaves it false.
        /// </summary>
        [JsonProperty("tempSigned")]
        public bool IsTempSigned { get; set; }

        [JsonProperty("host")]
        public string Host { get; set; }

        [JsonProperty("hostingRegion")]
        public string HostingRegion { get; set; }
    }
}
