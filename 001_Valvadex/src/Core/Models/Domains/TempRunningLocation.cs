/*
 * Realm-stored row for one location sample taken during a run, keyed by Index and tied to its
 * TempRunningRecord. Times are plain long values, and all position and derived values are
 * nullable, so a row can be stored with any of them absent.
 */
using Realms;

namespace Valvadex.Core.Models.Domains
{
    /// <summary>
    /// 러닝 중 임시로 기록하는 위치 정보, 저장할 때 RunningLocation으로 옮긴다
    /// </summary>
    public class TempRunningLocation : RealmObject
    {
        [PrimaryKey]
        public long Index { get; set; }
        public int Type { get; set; }
        public long RegisteredTime { get; set; }
        public long TotalTime { get; set; }
        public long ActivityTime { get; set; }
        public long RunningTime { get; set; }
        public long RecordingTime { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Altitude { get; set; }
        public double? Accuracy { get; set; }
        public float? Speed { get; set; }
        public float? Pace { get; set; }
        public float? Distance { get; set; }
        public float? Calories { get; set; }
        /// <summary>
        /// Setting this link is what adds the row to that record's Locations backlink.
        /// </summary>
        public TempRunningRecord RunningRecord { get; set; }
    }
}
