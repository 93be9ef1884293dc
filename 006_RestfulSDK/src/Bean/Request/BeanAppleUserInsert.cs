/*
 * Request body for creating a user from an Apple sign-in, carrying the Apple id, tokens and email
 * state with optional profile fields, turned into JSON text by ToJsonString for the HTTP helpers
 * to send.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace BranoLia.Bean.Request
{
    /// <summary>
    /// With OptIn, only members marked JsonProperty are serialized, each under its given camelCase
    /// key.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanAppleUserInsert : IRequestBean
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("appleId")]
        public string AppleId { get; set; }

        [JsonProperty("appleAccessToken")]
        public string AppleAccessToken { get; set; }

        [JsonProperty("appleRefreshToken")]
        public string AppleRefreshToken { get; set; }

        /// <summary>
        /// Nullable, so an unset flag is written as JSON null instead of false; height, weight and
        /// gender below work the same way.
        /// </summary>
        [JsonProperty("emailVerified")]
        public bool? EmailVerified { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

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
            // The default serializer keeps null-valued properties, and JObject.ToString gives
            // indented text, so every key appears even when unset.
            return JObject.FromObject(this).ToString();
        }
    }
}
