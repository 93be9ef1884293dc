using System.Collections.Generic;
using System.Threading.Tasks;
using Valvadex.Models.HealthKit;
using Valvadex.Services.HealthKit;
using Valvadex.Services.Permissions;

namespace Valvadex.Droid.Services
{
    // HealthKit is Apple's: on Android nothing is authorized and nothing is saved.
    public class HealthKitService : IHealthKitService, IHealthKitPermission
    {
        public bool IsStepPermissionAuthorized() => false;

        public bool IsCaloriesPermissionAuthorized() => false;

        public bool IsDistancePermissionAuthorized() => false;

        public bool IsWorkoutPermissionAuthorized() => false;

        public bool IsWorkoutRoutePermissionAuthorized() => false;

        public Task<HealthKitTaskResult> SaveStepIntoHealthStore(HealthKitInfo info) => NotSaved();

        public Task<HealthKitTaskResult> SaveCaloriesIntoHealthStore(HealthKitInfo info) => NotSaved();

        public Task<HealthKitTaskResult> SaveDistanceIntoHealthStore(HealthKitInfo info) => NotSaved();

        /// <summary>
        /// Returns a new empty list on each call, so a caller that adds to it affects no other
        /// caller.
        /// </summary>
        public Task<List<string>> GetWorktoutUUIDs() => Task.FromResult(new List<string>());

        public Task<HealthKitTaskResult> SaveWorkoutIntoHealthStore(HealthKitInfo info) => NotSaved();

        public bool IsAnyPermissionAuthorized() => false;

        public bool IsNeverAskedAuthorization() => false;

        public Task<bool> RequestHealthKitAuthorization() => Task.FromResult(false);

        /// <summary>
        /// Builds a fresh result object for each call instead of sharing one.
        /// </summary>
        private static Task<HealthKitTaskResult> NotSaved() => Task.FromResult(new HealthKitTaskResult { Success = false });
    }
}
