/*
 * Realm-stored parent of one run in progress, holding its summary values. Locations and Metrics
 * are computed, read-only backlink queries over every TempRunningLocation or TempRunningMetric
 * whose RunningRecord is this object. Child rows are attached by setting that link on the child,
 * not by adding them to a list here.
 */
using System.Linq;
using Realms;

namespace Valvadex.Core.Models.Domains
{
    /// <summary>
    /// 러닝 중 임시로 기록하는 러닝 기록, 저장할 때 RunningRecord로 옮긴다
    /// </summary>
    public class TempRunningRecord : RealmObject
    {
        [PrimaryKey]
        public long Index { get; set; }
        public long RegisteredTime { get; set; }
        /// <summary>
        /// Indoor is a byte flag that starts at 0.
        /// </summary>
        public byte Indoor { get; set; } = 0;
        public float? Height { get; set; }
        public float? Weight { get; set; }
        public float? Distance { get; set; }
        public float? Duration { get; set; }
        public long? TotalTime { get; set; }
        public long? ActivityTime { get; set; }
        public long? RunningTime { get; set; }
        public long? RecordingTime { get; set; }
        public int? StepCount { get; set; }
        [Backlink(nameof(TempRunningLocation.RunningRecord))]
        public IQueryable<TempRunningLocation> Locations { get; }
        [Backlink(nameof(TempRunningMetric.RunningRecord))]
        public IQueryable<TempRunningMetric> Metrics { get; }
    }

}
