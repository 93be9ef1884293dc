/*
 * Opens a URL string in Safari and closes it again, both as awaitable tasks.
 */
using System.Threading.Tasks;

namespace Valvadex.Services.Safari
{
    public interface ISafariService
    {
        Task OpenSafariService(string url);
        Task CloseSafariService();
    }
}
