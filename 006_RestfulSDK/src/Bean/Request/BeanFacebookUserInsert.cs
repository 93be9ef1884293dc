/*
 * Request body for creating a user from a Facebook sign-in, holding the Facebook id and access
 * token beside profile fields, and serialized to JSON text by ToJsonString for posting.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace BranoLia.Bean.Request
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanFacebookUserInsert : IRequestBean
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("facebookId")]
        public string FacebookId { get; set; }

        [JsonProperty("facebookAccessToken")]
        public string FacebookAccessToken { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("dateOfBirth")]
        public string DateOfBirth { get; set; }

        /// <summary>
        /// Height, weight and gender are nullable so callers may leave them unset; they are then
        /// sent as JSON null.
        /// </summary>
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
            // Builds a JObject with default settings, so null properties stay in the output, and
            // returns it as indented JSON.
            return JObject.FromObject(this).ToString();
        }
    }
}
