using Newtonsoft.Json;

namespace Valvadex.Services.OAuth.Bean
{
    /// <summary>
    /// Strava OAuth token 응답
    /// </summary>
    public class StravaOAuthToken
    {
        /// <summary>
        /// Keys must match the response's snake_case names, or these properties stay unset.
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// 만료 시각 (UNIX 초)
        /// </summary>
        [JsonProperty("expires_at")]
        public long ExpiresAt { get; set; }
    }
}
