// Stand-in for Xam.Plugin.HtmlLabel 2.x's Android renderer (not served here): a label renderer shell; nothing is drawn.
using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace Plugin.HtmlLabel.Android
{
    public class HtmlLabelRenderer : LabelRenderer
    {
        public HtmlLabelRenderer(Context context) : base(context)
        {
        }
    }
}
