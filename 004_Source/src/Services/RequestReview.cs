/*
 * Sends the user to the app's Play Store page in an external browser instead of an in-app review,
 * and reports true for IsPlayStoreOrAppStore.
 */
using Valvadex.Services.Review;
using Xamarin.Essentials;

namespace Valvadex.Droid.Services
{
    // Reviews are written on the app's Play Store page.
    public class RequestReview : IRequestReview
    {
        private const string PackageName = "co.valvadex.droid.soul";

        public void RequestingReview()
        {
            Browser.OpenAsync("https://play.google.com/store/apps/details?id=" + PackageName, BrowserLaunchMode.External);
        }

        public bool IsPlayStoreOrAppStore() => true;
    }
}
