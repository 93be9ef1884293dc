/*
 * Adds three bindable colors to the Xamarin.Forms slider. ActiveColor and IndicatorColor default
 * to white and BarColor defaults to dark gray; the class only stores them and draws nothing
 * itself.
 */
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class ExtendedSlider : Slider
    {
        public static readonly BindableProperty ActiveColorProperty = BindableProperty.Create(
            propertyName: nameof(ActiveColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.White,
            declaringType: typeof(ExtendedProgressBar));

        /// <summary>
        /// Returns White until a value, style or binding replaces the default.
        /// </summary>
        public Xamarin.Forms.Color ActiveColor
        {
            get { return (Xamarin.Forms.Color)GetValue(ActiveColorProperty); }
            set { SetValue(ActiveColorProperty, value); }
        }

        public static readonly BindableProperty BarColorProperty = BindableProperty.Create(
            propertyName: nameof(BarColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.DarkGray,
            declaringType: typeof(ExtendedProgressBar));

        /// <summary>
        /// Returns DarkGray until a value, style or binding replaces the default.
        /// </summary>
        public Xamarin.Forms.Color BarColor
        {
            get { return (Xamarin.Forms.Color)GetValue(BarColorProperty); }
            set { SetValue(BarColorProperty, value); }
        }

        public static readonly BindableProperty IndicatorColorProperty = BindableProperty.Create(
            propertyName: nameof(IndicatorColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.White,
            declaringType: typeof(ExtendedProgressBar));

        public Xamarin.Forms.Color IndicatorColor
        {
            get { return (Xamarin.Forms.Color)GetValue(IndicatorColorProperty); }
            set { SetValue(IndicatorColorProperty, value); }
        }
    }
}
