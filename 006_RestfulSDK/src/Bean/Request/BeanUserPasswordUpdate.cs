/*
 * Request body for changing a password, sending the current and new password with an authType
 * string as JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BranoLia.Bean.Request
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanUserPasswordUpdate : IRequestBean
    {
        /// <summary>
        /// Public fields rather than properties; JsonProperty still opts them in under OptIn.
        /// </summary>
        [JsonProperty("password")]
        public string Password;

        [JsonProperty("newPassword")]
        public string NewPassword;

        [JsonProperty("authType")]
        public string AuthType;

        public string ToJsonString()
        {
            return JObject.FromObject(this).ToString();
        }
    }
}
