/*
 * An Image whose TrueAspect property picks its sizing: setting it copies the same-named value into
 * the base Aspect, and OnMeasure resizes the natural size by that mode, with Uniform fitting the
 * constraints while keeping proportions, None halving it, and other values keeping it.
 */
namespace Valvadex.UserControls
{
    using System;
    using Xamarin.Forms;

    /// <summary>
    /// Extended image class of original image. this class can control image size aspectfit, aspectuniform
    /// full.
    /// </summary>
    public class ExtendedImage : Image
    {
        public static readonly BindableProperty TrueAspectProperty =
            BindableProperty.Create(nameof(TrueAspect), typeof(AspectEx), typeof(AspectEx), AspectEx.AspectFit, BindingMode.TwoWay, null, OnAspectExPropertyChanged);

        /// <summary>
        /// The match is by name, so an AspectEx value with no Aspect member of the same name leaves
        /// Aspect unchanged; the callback doesn't run for the default value.
        /// </summary>
        private static void OnAspectExPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var x = (AspectEx)newValue;
            if (Enum.TryParse(x.ToString(), out Aspect result))
            {
                (bindable as ExtendedImage).Aspect = result;
            }
        }

        public AspectEx TrueAspect
        {
            get => (AspectEx)GetValue(TrueAspectProperty);
            set { SetValue(TrueAspectProperty, value); }
        }
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Measuring with unbounded constraints yields the image's natural size, which each
            // case then scales.
            var request = base.OnMeasure(double.PositiveInfinity, double.PositiveInfinity);
            switch (TrueAspect)
            {
                case AspectEx.Uniform:
                    // A zero or negative natural size can't give a ratio, so the natural request
                    // is returned as is.
                    if (request.Request.Width <= 0 || request.Request.Height <= 0)
                    {
                        break;
                    }
                    double v1 = request.Request.Width / request.Request.Height;
                    if (double.IsInfinity(heightConstraint))
                    {
                        if (double.IsInfinity(widthConstraint))
                        {
                            widthConstraint = request.Request.Width;
                            heightConstraint = request.Request.Height;
                        }
                        else
                        {
                            // Only the width is bounded, so height follows the ratio: natural
                            // 200×100 at width 300 gives height 150.
                            heightConstraint = (widthConstraint * request.Request.Height) / request.Request.Width;
                        }
                    }
                    else if (double.IsInfinity(widthConstraint))
                    {
                        widthConstraint = (heightConstraint * request.Request.Width) / request.Request.Height;
                    }
                    else
                    {
                        // Example: natural 200×100 (v1 = 2) in 300×300 (v2 = 1) gives scale
                        // 300/200 = 1.5, so the request is 300×150.
                        var v2 = widthConstraint / heightConstraint;
                        var scale = v1 >= v2 ? widthConstraint / request.Request.Width : heightConstraint / request.Request.Height;
                        widthConstraint = request.Request.Width * scale;
                        heightConstraint = request.Request.Height * scale;
                    }
                    request = new SizeRequest(new Size(widthConstraint, heightConstraint));
                    break;
                case AspectEx.None:
                    request = new SizeRequest(new Size(request.Request.Width / 2, request.Request.Height / 2));
                    break;
                default:
                    break;
            }
            return request;
        }
    }
}
