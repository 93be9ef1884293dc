/*
 * Outcome of a HealthKit save, pairing the run's identifier with the workout's.
 */
namespace Valvadex.Models.HealthKit
{
    /// <summary>
    /// HealthKit 저장 결과
    /// </summary>
    public class HealthKitTaskResult
    {
        public bool Success { get; set; }
        public string RunningUUID { get; set; }
        public string WorkoutUUID { get; set; }
    }
}
