/*
 * Deserialization target for a user profile: account identifiers and verification flags, personal
 * details, best results over four distances and five scores. The verification and temp-sign flags
 * are plain bools, so an absent key reads as false. IsEnabled, the measurements, times, age, bests
 * and scores are nullable, so an absent key stays null and stays distinct from zero.
 */
using System;
using Newtonsoft.Json;

namespace BranoLia.Bean.Response
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BeanUser
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }

        /// <summary>
        /// An absent emailVerified key leaves false; phoneVerified and tempSigned behave the same.
        /// </summary>
        [JsonProperty("emailVerified")]
        public bool IsEmailVerified { get; set; }

        [JsonProperty("phoneVerified")]
        public bool IsPhoneVerified { get; set; }

        [JsonProperty("tempSigned")]
        public bool IsTempSigned { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("role")]
        public string Role { get; set; }

        [JsonProperty("uuid")]
        public string UUID { get; set; }

        [JsonProperty("enabled")]
        public bool? IsEnabled { get; set; }

        [JsonProperty("gender")]
        public bool? Gender { get; set; }

        [JsonProperty("height")]
        public float? Height { get; set; }

        [JsonProperty("weight")]
        public float? Weight { get; set; }

        /// <summary>
        /// The JSON keys updatedTime and registeredTime fill ServerUpdatedTime and
        /// ServerRegisteredTime; C# names differ from the keys.
        /// </summary>
        [JsonProperty("updatedTime")]
        public long? ServerUpdatedTime { get; set; }

        [JsonProperty("registeredTime")]
        public long? ServerRegisteredTime { get; set; }

        [JsonProperty("age")]
        public int? Age { get; set; }

        [JsonProperty("dateOfBirth")]
        public string DateOfBirth { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        /// <summary>
        /// Bests for 5 km, 10 km, half and full distance are nullable, so a distance with no value
        /// stays null.
        /// </summary>
        [JsonProperty("best5km")]
        public float? Best5km { get; set; }

        [JsonProperty("best10km")]
        public float? Best10km { get; set; }

        [JsonProperty("bestHalf")]
        public float? BestHalf { get; set; }

        [JsonProperty("bestFull")]
        public float? BestFull { get; set; }

        /// <summary>
        /// The five score fields are nullable too; null means the key was absent or sent as null.
        /// </summary>
        [JsonProperty("scoreSpeed")]
        public float? ScoreSpeed { get; set; }

        [JsonProperty("scorePosture")]
        public float? ScorePosture { get; set; }

        [JsonProperty("scoreBalance")]
        public float? ScoreBalance { get; set; }

        [JsonProperty("scoreImpact")]
        public float? ScoreImpact { get; set; }

        [JsonProperty("scorePersistence")]
        public float? ScorePersistence { get; set; }
    }
}
