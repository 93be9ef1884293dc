/*
 * Data handed over to save one run to HealthKit: totals, times as long values, an indoor flag, and
 * the GPS path as HealthKitLocationInfo items. GpsList stays null unless it is set.
 */
using System.Collections.Generic;

namespace Valvadex.Models.HealthKit
{
    /// <summary>
    /// HealthKit에 저장할 러닝 기록
    /// </summary>
    public class HealthKitInfo
    {
        public string RunningRecordUUID { get; set; }
        public int Steps { get; set; }
        public float Calories { get; set; }
        public float Distance { get; set; }
        public long RegisterTime { get; set; }
        public long ActivityTime { get; set; }
        public bool IsIndoor { get; set; }
        public List<HealthKitLocationInfo> GpsList { get; set; }
    }
}
