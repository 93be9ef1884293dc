/*
 * Holds the gradient and text colors a button uses in its normal, pressed and disabled states, as
 * a bindable object so a view can react when any color changes. Each property pairs with a private
 * backing field and routes writes through Prism's SetProperty.
 */
using Xamarin.Forms;
using Prism.Mvvm;

namespace Valvadex.UserControls.Properties
{
    public class ExtendedButtonColorSet: BindableBase
    {
        /// <summary>
        /// Each state uses a start and end color pair for its gradient.
        /// </summary>
        private Color _gradientStartColor;
        private Color _gradientEndColor;

        private Color _pressedGradientStartColor;
        private Color _pressedGradientEndColor;

        private Color _disabledGradientStartColor;
        private Color _disabledGradientEndColor;

        private Color _textColor;
        private Color _pressedTextColor;
        private Color _disabledTextColor;

        /// <summary>
        /// SetProperty stores the value and raises PropertyChanged only when it differs from the
        /// current one, so assigning the same color again notifies nobody.
        /// </summary>
        public Color GradientStartColor { get=> _gradientStartColor; set=>SetProperty(ref _gradientStartColor, value); }
        public Color GradientEndColor { get => _gradientEndColor; set => SetProperty(ref _gradientEndColor, value); }

        public Color PressedGradientStartColor { get => _pressedGradientStartColor; set => SetProperty(ref _pressedGradientStartColor, value); }
        public Color PressedGradientEndColor { get => _pressedGradientEndColor; set => SetProperty(ref _pressedGradientEndColor, value); }

        public Color DisabledGradientStartColor { get => _disabledGradientStartColor; set => SetProperty(ref _disabledGradientStartColor, value); }
        public Color DisabledGradientEndColor { get => _disabledGradientEndColor; set => SetProperty(ref _disabledGradientEndColor, value); }

        public Color TextColor { get => _textColor; set => SetProperty(ref _textColor, value); }
        public Color PressedTextColor { get => _pressedTextColor; set => SetProperty(ref _pressedTextColor, value); }
        public Color DisabledTextColor { get => _disabledTextColor; set => SetProperty(ref _disabledTextColor, value); }

        /// <summary>
        /// The empty constructor leaves every color at its default value until set.
        /// </summary>
        public ExtendedButtonColorSet()
        {

        }
    }
}
