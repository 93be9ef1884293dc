/*
 * Checks HealthKit authorization per data type and writes step, calorie, distance and workout data
 * taken from a HealthKitInfo. The permission checks are synchronous, so callers can test them
 * before saving, while each save is asynchronous and reports through a HealthKitTaskResult.
 */
using Valvadex.Models.HealthKit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valvadex.Services.HealthKit
{
    public interface IHealthKitService
    {
        bool IsStepPermissionAuthorized();
        bool IsCaloriesPermissionAuthorized();
        bool IsDistancePermissionAuthorized();
        bool IsWorkoutPermissionAuthorized();
        bool IsWorkoutRoutePermissionAuthorized();
        Task<HealthKitTaskResult> SaveStepIntoHealthStore(HealthKitInfo info);
        Task<HealthKitTaskResult> SaveCaloriesIntoHealthStore(HealthKitInfo info);
        Task<HealthKitTaskResult> SaveDistanceIntoHealthStore(HealthKitInfo info);
        Task<List<string>> GetWorktoutUUIDs();
        Task<HealthKitTaskResult> SaveWorkoutIntoHealthStore(HealthKitInfo info);
    }

}
