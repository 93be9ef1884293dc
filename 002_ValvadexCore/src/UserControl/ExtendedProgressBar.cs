/*
 * Adds bindable start and end colors, a corner radius and a divider style to the Xamarin.Forms
 * progress bar. The class only stores these values through GetValue and SetValue, while Progress
 * and the other base members behave as inherited.
 */
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class ExtendedProgressBar : ProgressBar
    {
        /// <summary>
        /// Color.Default means no color chosen for either end until one is set.
        /// </summary>
        public static readonly BindableProperty StartColorProperty = BindableProperty.Create(
            propertyName: nameof(StartColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.Default,
            declaringType: typeof(ExtendedProgressBar));

        public Xamarin.Forms.Color StartColor
        {
            get { return (Xamarin.Forms.Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        /// <summary>
        /// Defaults to 30 when never set.
        /// </summary>
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(
            propertyName: nameof(BorderRadius),
            returnType: typeof(int),
            defaultValue: 30,
            declaringType: typeof(ExtendedProgressBar));

        public int BorderRadius
        {
            get { return (int)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        public static readonly BindableProperty EndColorProperty = BindableProperty.Create(
            propertyName: nameof(EndColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.Default,
            declaringType: typeof(ExtendedProgressBar));

        public Xamarin.Forms.Color EndColor
        {
            get { return (Xamarin.Forms.Color)GetValue(EndColorProperty); }
            set { SetValue(EndColorProperty, value); }
        }

        /// <summary>
        /// The registered property name is Divider, taken from the CLR property below, and the
        /// default is DividerType.Clip.
        /// </summary>
        public static readonly BindableProperty DividerTypeProperty = BindableProperty.Create(
            propertyName: nameof(Divider),
            returnType: typeof(DividerType),
            defaultValue: DividerType.Clip,
            declaringType: typeof(ExtendedProgressBar));

        /// <summary>
        /// Reads and writes the value stored under DividerTypeProperty.
        /// </summary>
        public DividerType Divider
        {
            get { return (DividerType)GetValue(DividerTypeProperty); }
            set { SetValue(DividerTypeProperty, value); }
        }
    }
}
