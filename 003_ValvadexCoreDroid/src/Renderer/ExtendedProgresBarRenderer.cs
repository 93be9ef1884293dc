/*
 * Restyles an ExtendedProgressBar's native layer drawable. The background layer becomes a rounded
 * rectangle in EndColor, and the progress layer becomes a rounded rectangle in StartColor, wrapped
 * in a clip or scale drawable depending on Divider. The height is set to 8, and the fill comes
 * from Progress.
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

[assembly: ExportRenderer(typeof(ExtendedProgressBar), typeof(ExtendedProgressBarRenderer))]

namespace Valvadex.Core.Droid.Renderer
{
    class ExtendedProgressBarRenderer : ProgressBarRenderer
    {
        public ExtendedProgressBarRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);           

            if (e.NewElement == null || Control == null)
                return;

            var view = Element as ExtendedProgressBar;
            // HeightRequest is overwritten with 8 on each element change, whatever the shared code
            // set.
            view.HeightRequest = 8;

            var layerDrawable = (LayerDrawable)Control.ProgressDrawable;
            var progressBarDrawable = layerDrawable.FindDrawableByLayerId(Android.Resource.Id.Progress);
            
            var gradients = new GradientDrawable();
            gradients.SetColor(view.EndColor.ToAndroid().ToArgb());
            // BorderRadius is passed straight through as pixels, with no dp conversion.
            gradients.SetCornerRadius((float)view.BorderRadius);
            layerDrawable.SetDrawableByLayerId(Android.Resource.Id.Background, gradients);

            var gradient = new GradientDrawable();
            gradient.SetColor(view.StartColor.ToAndroid().ToArgb());
            gradient.SetCornerRadius((float)view.BorderRadius);

            // Clip cuts the shape off at the level, so its right end is square. Scale redraws the
            // whole rounded shape at that fraction of the width.
            if (view.Divider == DividerType.Clip)
            {
                ClipDrawable clipDrawable2 = new ClipDrawable(gradient, GravityFlags.Start | GravityFlags.FillVertical, ClipDrawableOrientation.Horizontal);
                // Drawable levels run from 0 to 10000, so Progress 0.35 gives level 3500, which
                // shows 35% of the width.
                clipDrawable2.SetLevel((int)((10000 * view.Progress)));
                layerDrawable.SetDrawableByLayerId(Android.Resource.Id.Progress, clipDrawable2);
            }
            else
            {
                ScaleDrawable scaleDrawable = new ScaleDrawable(gradient, GravityFlags.Start | GravityFlags.FillVertical, 1.0f, 1.0f);
                scaleDrawable.SetLevel((int)((10000 * view.Progress)));
                layerDrawable.SetDrawableByLayerId(Android.Resource.Id.Progress, scaleDrawable);
            }
        }

        public static float DpToPixels(Context context, float valueInDp)
        {
            var metrics = context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }
    }
}
