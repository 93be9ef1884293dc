using Realms;

namespace Valvadex.Models.Domains
{
    /// <summary>
    /// 러닝 기록이 올라간 Strava 활동
    /// </summary>
    public class LinkedStrava : RealmObject
    {
        [PrimaryKey]
        public long Index { get; set; }
        public long ActivityId { get; set; }
        public long LastSyncedTime { get; set; }
    }
}
