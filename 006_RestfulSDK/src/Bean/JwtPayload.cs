/*
 * Maps the claims of a token body by their JSON names: the iat and exp timestamps and a uuid
 * string.
 */
using Newtonsoft.Json;

namespace BranoLia.Bean
{
    [JsonObject(MemberSerialization.OptIn)]
    public class JwtPayload
    {
        [JsonProperty("iat")]
        public long Iat { get; set; }

        [JsonProperty("exp")]
        public long Exp { get; set; }

        [JsonProperty("uuid")]
        public string UUID { get; set; }
    }
}
