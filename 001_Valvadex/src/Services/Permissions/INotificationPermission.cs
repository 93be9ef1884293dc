/*
 * Asks the platform for notification permission, returning the outcome as an awaitable bool.
 */
using System.Threading.Tasks;

namespace Valvadex.Services.Permissions
{
    public interface INotificationPermission
    {
        Task<bool> RequestAuthorization();
    }
}
