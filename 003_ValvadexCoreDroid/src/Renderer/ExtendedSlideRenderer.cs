/*
 * Tints an ExtendedSlider's native seek bar: the thumb takes IndicatorColor, the progress drawable
 * ActiveColor, and the view background BarColor. Each uses SrcIn, so the color replaces the
 * drawable's own pixels while its shape is kept.
 */
using Android.Content;
using Android.Graphics;
using Valvadex.Core.Droid.Renderer;
using Valvadex.Core.UserControl;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedSlider), typeof(ExtendedSliderRenderer))]

namespace Valvadex.Core.Droid.Renderer
{
    public class ExtendedSliderRenderer : SliderRenderer
    {
        public ExtendedSliderRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Slider> e)
        {
            base.OnElementChanged(e);

            var element = (ExtendedSlider)Element;
            var nativeSlider = Control;

            if (element == null || nativeSlider == null)
                return;
            
            var indicatorColor = element.IndicatorColor;
            var activeColor = element.ActiveColor;
            var barColor = element.BarColor;

            // Null-conditional calls skip any drawable the seek bar does not have.
            nativeSlider.Thumb?.SetColorFilter(indicatorColor.ToAndroid(), PorterDuff.Mode.SrcIn);
            nativeSlider.ProgressDrawable?.SetColorFilter(activeColor.ToAndroid(), PorterDuff.Mode.SrcIn);
            nativeSlider.Background?.SetColorFilter(barColor.ToAndroid(), PorterDuff.Mode.SrcIn);

            // Refreshes the drawable state so the new color filters show.
            nativeSlider.RefreshDrawableState();
        }
    }
}
