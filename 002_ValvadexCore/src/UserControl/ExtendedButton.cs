/*
 * Button subclass that adds three bindable properties for a gradient: a flag, off by default, and
 * start and end colours, both Color.Default. The class only stores these values. It does no
 * drawing itself, so the properties have an effect only where other code reads them.
 */
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class ExtendedButton : Button
    {
        public static readonly BindableProperty IsGradientProperty = BindableProperty.Create(nameof(IsGradient), typeof(bool), typeof(ExtendedButton), default(bool));
        public bool IsGradient
        {
            get { return (bool)GetValue(IsGradientProperty); }
            set { SetValue(IsGradientProperty, value); }
        }

        public static readonly BindableProperty GradientStartColorProperty = BindableProperty.Create(nameof(GradientStartColor), typeof(Color), typeof(ExtendedButton), Color.Default);
        public Color GradientStartColor
        {
            get { return (Color)GetValue(GradientStartColorProperty); }
            set { SetValue(GradientStartColorProperty, value); }
        }

        public static readonly BindableProperty GradientEndColorProperty = BindableProperty.Create(nameof(GradientEndColor), typeof(Color), typeof(ExtendedButton), Color.Default);
        public Color GradientEndColor
        {
            get { return (Color)GetValue(GradientEndColorProperty); }
            set { SetValue(GradientEndColorProperty, value); }
        }
    }
}
