// Stand-in for Naxam.BottomTabbedPage (not served here): a tabbed page whose tabs sit at the bottom on the phone.
namespace Naxam.Controls.Forms
{
    public class BottomTabbedPage : Xamarin.Forms.TabbedPage
    {
    }
}

namespace Naxam.Controls.Platform.Droid
{
    public enum ItemAlignFlags
    {
        Default,
        Center
    }

    /// <summary>The Android bar's look, as the activity sets it before the page is shown; nothing draws it here,
    /// so the Android colour values (ColorStateList, Android.Graphics.Color) are only kept.</summary>
    public static class BottomTabbedRenderer
    {
        public static ItemAlignFlags ItemAlign { get; set; }

        public static object ItemTextColor { get; set; }

        public static object ItemIconTintList { get; set; }

        public static object BackgroundColor { get; set; }

        public static int? BottomBarHeight { get; set; }

        public static float? IconSize { get; set; }

        public static float? FontSize { get; set; }
    }
}
