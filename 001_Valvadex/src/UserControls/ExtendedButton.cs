/*
 * Declares bindable colours for a button's pressed and disabled states, covering background, text
 * and border, plus a shadow flag; the class only stores these values and doesn't draw or react to
 * them itself.
 */
namespace Valvadex.UserControls
{
    using Xamarin.Forms;

    public class ExtendedButton : Button
    {
        /// <summary>
        /// Each of these properties uses TwoWay as its default binding mode, so a binding declared
        /// without an explicit mode also writes the control's value back to its source.
        /// </summary>
        public static readonly BindableProperty PressedBackgroundColorProperty =
            BindableProperty.Create(nameof(PressedBackgroundColor), typeof(Color), typeof(ExtendedButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty DisabledBackgroundColorProperty =
            BindableProperty.Create(nameof(DisabledBackgroundColor), typeof(Color), typeof(ExtendedButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty PressedTextColorProperty =
            BindableProperty.Create(nameof(PressedTextColor), typeof(Color), typeof(ExtendedButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty DisabledTextColorProperty =
            BindableProperty.Create(nameof(DisabledTextColor), typeof(Color), typeof(ExtendedButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty PressedBorderColorProperty =
            BindableProperty.Create(nameof(PressedBorderColor), typeof(Color), typeof(ExtendedButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty DisabledBorderColorProperty =
            BindableProperty.Create(nameof(DisabledBorderColor), typeof(Color), typeof(ExtendedButton), null, BindingMode.TwoWay);
        /// <summary>
        /// The shadow flag starts as false until a style, binding or code sets it.
        /// </summary>
        public static readonly BindableProperty HasShadowProperty =
            BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(ExtendedButton), false, BindingMode.TwoWay);

        /// <summary>
        /// Each CLR property only wraps GetValue and SetValue on its BindableProperty, so values
        /// set in code, XAML, styles or bindings all land in the same store; the wrapper name must
        /// stay equal to the nameof used at registration.
        /// </summary>
        public Color PressedBackgroundColor
        {
            get => (Color)GetValue(PressedBackgroundColorProperty);
            set => SetValue(PressedBackgroundColorProperty, value);
        }
        public Color DisabledBackgroundColor
        {
            get => (Color)GetValue(DisabledBackgroundColorProperty);
            set => SetValue(DisabledBackgroundColorProperty, value);
        }
        public Color PressedTextColor
        {
            get => (Color)GetValue(PressedTextColorProperty);
            set => SetValue(PressedTextColorProperty, value);
        }
        public Color DisabledTextColor
        {
            get => (Color)GetValue(DisabledTextColorProperty);
            set => SetValue(DisabledTextColorProperty, value);
        }
        public Color PressedBorderColor
        {
            get => (Color)GetValue(PressedBorderColorProperty);
            set => SetValue(PressedBorderColorProperty, value);
        }
        public Color DisabledBorderColor
        {
            get => (Color)GetValue(DisabledBorderColorProperty);
            set => SetValue(DisabledBorderColorProperty, value);
        }
        public bool HasShadow
        {
            get => (bool)GetValue(HasShadowProperty);
            set => SetValue(HasShadowProperty, value);
        }
    }
}
