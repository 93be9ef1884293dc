/*
 * Draws an ExtendedEntry's Android text field with a rounded rectangle background, either a
 * top-left to bottom-right two-color gradient or a solid background color, then centers the text
 * and clears padding. BorderRadius is read as dp and converted to pixels with DpToPixels before it
 * sets the corner radius.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Valvadex.Core.Droid.Renderer;
using Valvadex.Core.UserControl;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedEntry), typeof(ExtendedEntryRenderer))]

namespace Valvadex.Core.Droid.Renderer
{
    public class ExtendedEntryRenderer : EntryRenderer
    {
        public ExtendedEntryRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            ExtendedEntry entry = (ExtendedEntry)Element;

            if (entry == null || Control == null)
                return;

            GradientDrawable gd;

            // IsGradient selects the two gradient colors; otherwise BackgroundColor fills the
            // shape.
            if (entry.IsGradient)
            {
                gd = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { entry.GradientStartColor.ToAndroid(), entry.GradientEndColor.ToAndroid() });
            }
            else
            {
                gd = new GradientDrawable();
                gd.SetColor(entry.BackgroundColor.ToAndroid());
            }

            gd.SetShape(ShapeType.Rectangle);

            // BorderRadius counts as dp, so 10 on a screen with density 2.0 becomes 20 pixels.
            gd.SetCornerRadius(DpToPixels(this.Context, Convert.ToSingle(entry.BorderRadius)));
            Control?.SetBackground(gd);

            Control.Gravity = GravityFlags.Center;
            Control.SetPadding(0, 0, 0, 0);
        }

        public static float DpToPixels(Context context, float valueInDp)
        {
            var metrics = context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }
    }
}
