// Stand-in for Microsoft.AppCenter, .Analytics and .Crashes (not served here): starting does nothing, nothing is sent.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>
    /// The library's Analytics offers static members such as TrackEvent; this one has none.
    /// </summary>
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
