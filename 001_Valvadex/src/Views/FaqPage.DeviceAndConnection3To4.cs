/*
 * Supplies answer templates for device-and-connection FAQ entries 3 and 4, each building a padded
 * stack holding one HTML label whose text comes from a translation key.
 */
using Valvadex.Helpers;
using LabelHtml.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class FaqPage : ContentPage
    {
        /// <summary>
        /// Expression-bodied, so every read returns a new template.
        /// </summary>
        private DataTemplate DeviceAndConnectionContent3Template =>
            new DataTemplate(() => CreateAnswerView("FaqPage_LabelDeviceAndConnectionContent3"));

        private DataTemplate DeviceAndConnectionContent4Template =>
            new DataTemplate(() => CreateAnswerView("FaqPage_LabelDeviceAndConnectionContent4"));

        /// <summary>
        /// Shared by both templates; only the key differs.
        /// </summary>
        private View CreateAnswerView(string textKey)
        {
            var layout = new StackLayout
            {
                Margin = new Thickness(0d, 20d, 0d, 8d)
            };

            var label = new HtmlLabel
            {
                FontSize = 14d,
                Style = FindStyle("TextOnBackgroundStyle"),
                Text = (string)new TranslateExtension { Text = textKey }.ProvideValue(null)
            };

            layout.Children.Add(label);
            return layout;
        }
    }
}
