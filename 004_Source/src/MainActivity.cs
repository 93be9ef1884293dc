/*
 * Acts as the launcher entry point and as the receiver for browsable links on the declared custom
 * scheme and host. On creation it shows a splash layout. It then either hands an OAuth redirect
 * link to the matching provider client and closes at once, or waits half a second and forwards to
 * MainActivity, passing along any link data.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;

namespace Valvadex.Droid
{
    [IntentFilter(new[] { Intent.ActionView },DataScheme="soulfit",DataHost="app.example",Categories = new []
            {
                Intent.CategoryDefault,
                Intent.CategoryBrowsable
            }
    )]
    [Activity(
        Name = "co.valvadex.droid.soul.SplashScreenActivity",
        Label = "SOUL FIT",
        Icon = "@drawable/icon",
        Theme = "@style/MainTheme",
        MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SplashScreenActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SplashScreen);
            if (Intent.Data is Android.Net.Uri uri)
            {
                if (uri.ToString().Contains("/oauth2/strava"))
                {
                    Valvadex.Services.OAuth.Client.StravaOAuthClient.GetInstance().OnOpenedDeepLink(new Uri(uri.ToString()));
                    this.Finish();
                    return;
                }

                if (uri.ToString().Contains("/oauth2/google"))
                {
                    Valvadex.Services.OAuth.Client.GoogleOAuthClient.GetInstance().OnOpenedDeepLink(new Uri(uri.ToString()));
                    this.Finish();
                    return;
                }

                if (uri.ToString().Contains("/oauth2/facebook"))
                {
                    
                    Valvadex.Services.OAuth.Client.FacebookOAuthClient.GetInstance().OnOpenedDeepLink(new Uri(uri.ToString()));
                    this.Finish();
                    return;
                }
                
                if (uri.ToString().Contains("/oauth2/apple"))
                {
                    
                    Valvadex.Services.OAuth.Client.AppleOAuthClient.GetInstance().OnOpenedDeepLink(new Uri(uri.ToString()));
                    this.Finish();
                    return;
                }
            }
            
            // For any other launch the hand-off is posted 500 ms later so the splash layout stays
            // visible. Incoming link data, if present, is forwarded in the MainActivity intent.
            // SingleTop reuses an instance already on top instead of stacking another, and the
            // zero transition removes the switch animation.
            new Handler().PostDelayed(() =>
            {
                var data = this.Intent.Data;
                var nextIntent = data == null
                    ? new Intent(this, typeof(MainActivity))
                    : new Intent("", data, this, typeof(MainActivity));
                nextIntent.AddFlags(ActivityFlags.SingleTop);
                StartActivity(nextIntent);
                OverridePendingTransition(0,0);
                Finish();
                return;
            }, 500);
        }

        protected override void OnStart()
        {
            base.OnStart();
        
        }
    }
}
