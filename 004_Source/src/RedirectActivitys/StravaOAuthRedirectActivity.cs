/*
 * Receives the browser redirect for Strava OAuth through the deep-link intent filter, closes its
 * own screen at once, and passes the link's URI to the shared Strava OAuth client.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Valvadex.Services.OAuth.Client;
using System;

namespace Valvadex.Droid.RedirectActivitys
{

    [Activity(Label = "StravaOAuthRedirectActivity", ScreenOrientation = ScreenOrientation.Portrait,
        MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, Theme = "@style/MainTheme")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "runspect", DataHost = "oauth.example", DataPathPrefix = "/oauth2/strava")]
    public class StravaOAuthRedirectActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Finish only schedules closing, so the handoff below still runs and no screen stays
            // open.
            Finish();

            // Turns the Android URI into a System.Uri through its string form, for the client.
            var uri = new Uri(Intent.Data.ToString());
            StravaOAuthClient.GetInstance().OnOpenedDeepLink(uri);
        }
    }
}
