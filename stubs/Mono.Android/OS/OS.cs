// Stand-in for Mono.Android's Android.OS (not served here): Bundle, a Handler that posts to a pluggable main queue, Build.VERSION (SDK 29), PowerManager.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    }

    public interface IBinder
    {
    }

    public class Handler : Java.Lang.Object
    {
        // Stand-in only: how work reaches the main thread. Inline by default; a host sets its main queue here.
        public static Action<Action> MainThreadPoster { get; set; } = action => action();

        public bool Post(Action action)
        {
            PostToMain(action, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            PostToMain(action, delayMillis);
            return true;
        }

        internal static void PostToMain(Action action, long delayMillis)
        {
            if (delayMillis <= 0)
            {
                MainThreadPoster(action);
                return;
            }

            Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => MainThreadPoster(action));
        }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        O = 26,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public sealed class PowerManager : Java.Lang.Object
    {
        internal PowerManager()
        {
        }

        public bool IsPowerSaveMode => false;
    }
}
