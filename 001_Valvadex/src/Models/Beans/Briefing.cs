/*
 * Summary of a run so far: elapsed times as TimeSpan values, with distance and speed as Distance
 * and Speed objects so callers pick the display unit.
 */
using System;
using Valvadex.Support.Math;

namespace Valvadex.Models.Beans
{
    /// <summary>
    /// 러닝 모니터가 알려주는 현재까지의 요약
    /// </summary>
    public class Briefing
    {
        public TimeSpan TotalDuration { get; set; }
        public TimeSpan TotalActivityTime { get; set; }
        public TimeSpan TotalRunningTime { get; set; }
        public TimeSpan RecordingTime { get; set; }
        public Distance TotalDistance { get; set; }
        public Speed CurrentSpeed { get; set; }
    }
}
