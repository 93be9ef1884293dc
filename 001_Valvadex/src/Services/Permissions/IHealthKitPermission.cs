/*
 * Checks and requests HealthKit access; the request completes asynchronously with a bool result.
 */
using System.Threading.Tasks;

namespace Valvadex.Services.Permissions
{
	public interface IHealthKitPermission
	{
        bool IsAnyPermissionAuthorized();
        bool IsNeverAskedAuthorization();
        Task<bool> RequestHealthKitAuthorization();
	}
}
