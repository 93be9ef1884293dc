/*
 * Adjusts the native view of an ExtendedHtmlLabel after the HTML label renderer builds it: top
 * padding is raised to at least 8 pixels, font padding is kept, and the element's LineHeight is
 * applied as extra line spacing.
 */
using Android.Content;
using Valvadex.Core.Droid.Renderer;
using Valvadex.Core.UserControl;
using Plugin.HtmlLabel.Android;
using System;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedHtmlLabel), typeof(ExtendedHtmlLabelRenderer))]

namespace Valvadex.Core.Droid.Renderer
{
    public class ExtendedHtmlLabelRenderer : HtmlLabelRenderer
    {
        public ExtendedHtmlLabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);

            if (Control == null || Element == null) return;

            var paddingLeft = Control.PaddingLeft;
            var paddingRight = Control.PaddingRight;
            // Math.Max keeps a larger existing top padding: 3 becomes 8, while 12 stays 12.
            var paddingTop = Math.Max(Control.PaddingTop, 8);
            var paddingBottom = Control.PaddingBottom;
            Control.SetPadding(paddingLeft, paddingTop, paddingRight, paddingBottom);
            Control.SetIncludeFontPadding(true);
            // LineHeight is added in pixels between lines, with multiplier 1.
            Control.SetLineSpacing(((ExtendedHtmlLabel)Element).LineHeight, 1);
        }
    }
}
