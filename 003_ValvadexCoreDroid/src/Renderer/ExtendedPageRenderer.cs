/*
 * Paints an ExtendedPage's Android view with a diagonal gradient running from StartColor at the
 * top-left to EndColor at the bottom-right.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Valvadex.Core.Droid.Renderer;
using Valvadex.Core.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedPage), typeof(ExtendedPageRenderer))]

namespace Valvadex.Core.Droid.Renderer
{
    public class ExtendedPageRenderer : PageRenderer
    {
        public ExtendedPageRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);           

            // Pages of any other type keep the base renderer's background. The pattern match also
            // binds view for the colors.
            if (!(Element is ExtendedPage view))
                return;

            GradientDrawable gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { view.StartColor.ToAndroid(), view.EndColor.ToAndroid() });
            this.SetBackground(gd);
        }
    }
}
