/*
 * Acts as a pass-through activity: if it is its task's root, it relaunches the app's launch
 * activity carrying the incoming extras, then always finishes itself.
 */
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

namespace Valvadex.Core.Droid.Native
{
    public class NotificationActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // IsTaskRoot means no other activity of the app sits beneath this one in the task.
            if (IsTaskRoot)
            {
                var intent = PackageManager.GetLaunchIntentForPackage(PackageName);
                intent.SetFlags(Android.Content.ActivityFlags.NewTask);
                if (Intent?.Extras != null)
                    intent.PutExtras(Intent.Extras);
                StartActivity(intent);
            }

            Finish();
        }
    }
}
