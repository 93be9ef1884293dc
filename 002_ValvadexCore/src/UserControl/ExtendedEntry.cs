/*
 * Adds a bindable corner radius, background color and optional two-color gradient to the
 * Xamarin.Forms text entry, so XAML, styles and bindings can set them. The class only stores these
 * values through GetValue and SetValue and draws nothing itself.
 */
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class ExtendedEntry : Entry
    {
        /// <summary>
        /// Defaults to 12 when never set.
        /// </summary>
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(
            propertyName: nameof(BorderRadius),
            returnType: typeof(int),
            defaultValue: 12,
            declaringType: typeof(ExtendedEntry));

        public int BorderRadius
        {
            get { return (int)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        /// <summary>
        /// A separate property from the inherited VisualElement.BackgroundColorProperty, registered
        /// under the same name on this type.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(BackgroundColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.Default,
            declaringType: typeof(ExtendedEntry));

        /// <summary>
        /// Because new hides the inherited property rather than overriding it, a write through an
        /// Entry or VisualElement reference goes to the inherited property, and this getter does
        /// not see that value.
        /// </summary>
        public new Xamarin.Forms.Color BackgroundColor
        {
            get { return (Xamarin.Forms.Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        /// <summary>
        /// Off by default; the two gradient colors are stored whatever this flag holds.
        /// </summary>
        public static readonly BindableProperty IsGradientProperty = BindableProperty.Create(
            propertyName: nameof(IsGradient),
            returnType: typeof(bool),
            defaultValue: false,
            declaringType: typeof(ExtendedEntry));

        public bool IsGradient
        {
            get { return (bool)GetValue(IsGradientProperty); }
            set { SetValue(IsGradientProperty, value); }
        }

        /// <summary>
        /// Color.Default stands for no chosen color, at both gradient ends.
        /// </summary>
        public static readonly BindableProperty GradientStartColorProperty = BindableProperty.Create(
            propertyName: nameof(GradientStartColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.Default,
            declaringType: typeof(ExtendedEntry));

        public Xamarin.Forms.Color GradientStartColor
        {
            get { return (Xamarin.Forms.Color)GetValue(GradientStartColorProperty); }
            set { SetValue(GradientStartColorProperty, value); }
        }

        public static readonly BindableProperty GradientEndColorProperty = BindableProperty.Create(
            propertyName: nameof(GradientEndColor),
            returnType: typeof(Xamarin.Forms.Color),
            defaultValue: Xamarin.Forms.Color.Default,
            declaringType: typeof(ExtendedEntry));

        public Xamarin.Forms.Color GradientEndColor
        {
            get { return (Xamarin.Forms.Color)GetValue(GradientEndColorProperty); }
            set { SetValue(GradientEndColorProperty, value); }
        }
    }
}
