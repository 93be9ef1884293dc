/*
 * Adds a float line height as a bindable property to the HTML label from Plugin.HtmlLabel.
 */
using Plugin.HtmlLabel;
using Xamarin.Forms;

namespace Valvadex.Core.UserControl
{
    public class ExtendedHtmlLabel : HtmlLabel
    {
        public static readonly BindableProperty LineHeightProperty = BindableProperty.Create(
           propertyName: nameof(LineHeight),
           returnType: typeof(float),
           defaultValue: 0f,
           declaringType: typeof(ExtendedEntry));

        /// <summary>
        /// new hides the inherited LineHeight, so code that holds a plain Label reference reads the
        /// base property instead; 0 is the default.
        /// </summary>
        public new float LineHeight
        {
            get { return (float)GetValue(LineHeightProperty); }
            set { SetValue(LineHeightProperty, value); }
        }
    }
}
