using Realms;

namespace Valvadex.Models.Domains
{
    /// <summary>
    /// 러닝 기록이 저장된 HealthKit 운동
    /// </summary>
    public class LinkedHealthKit : RealmObject
    {
        [PrimaryKey]
        public long Index { get; set; }
        public string WorkoutUUID { get; set; }
        public long LastSyncedTime { get; set; }
    }
}
