// Stand-in for the Android support library's Android.Support.V4.App / .Content (not served here): every permission is granted.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return Permission.Granted;
        }
    }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            // No dialog is shown: the results array keeps its default values and is posted
            // straight back.
            Handler.PostToMain(() => activity.OnRequestPermissionsResult(requestCode, permissions, results), 0);
        }
    }
}
