using System.Threading.Tasks;
using Valvadex.Services.Permissions;

namespace Valvadex.Droid.Services
{
    // Android (API 29) lets an app post notifications without asking.
    public class NotificationPermission : INotificationPermission
    {
        /// <summary>
        /// Always true, so callers never wait on a prompt.
        /// </summary>
        public Task<bool> RequestAuthorization() => Task.FromResult(true);
    }
}
