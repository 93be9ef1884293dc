/*
 * Realm row holding Strava OAuth tokens and their expiry time. It declares no primary key.
 */
using Realms;

namespace Valvadex.Models.Domains.OAuth
{
    /// <summary>
    /// 사용자의 Strava 토큰
    /// </summary>
    public class UserStrava : RealmObject
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public long ExpiresAt { get; set; }
    }
}
