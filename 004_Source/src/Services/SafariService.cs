using System.Threading.Tasks;
using Valvadex.Services.Safari;
using Xamarin.Essentials;

namespace Valvadex.Droid.Services
{
    // Android opens the page in the browser; the browser closes itself when the OAuth redirect comes back to the app.
    public class SafariService : ISafariService
    {
        /// <summary>
        /// SystemPreferred uses Custom Tabs where the device offers them.
        /// </summary>
        public Task OpenSafariService(string url) => Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);

        public Task CloseSafariService() => Task.CompletedTask;
    }
}
