// Stand-in for Plugin.CurrentActivity (not served here): holds the activity the application last reported.
using Android.App;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityHolder();

        private sealed class CurrentActivityHolder : ICurrentActivity
        {
            public Activity Activity { get; set; }
        }
    }
}
