/*
 * Adds a bindable IsUnderlined flag to the Xamarin.Forms label. It is false by default, and the
 * class stores the flag without drawing anything itself.
 */
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class ExtendedLabel : Label
    {
        public static readonly BindableProperty IsUnderlinedProperty = BindableProperty.Create(
            propertyName: nameof(IsUnderlined),
            returnType: typeof(bool),
            defaultValue: false,
            declaringType: typeof(ExtendedLabel));

        public bool IsUnderlined
        {
            get { return (bool)GetValue(IsUnderlinedProperty); }
            set { SetValue(IsUnderlinedProperty, value); }
        }
    }
}
