/*
 * Builds data templates for two FAQ answers: each passes its text resource key to a shared
 * factory, which translates the HTML text and wraps it in a spaced layout.
 */
using Valvadex.Helpers;
using LabelHtml.Forms.Plugin.Abstractions;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class FaqPage : ContentPage
    {
        private DataTemplate CreateDataTrackingAndCollectingContent2Template()
        {
            return CreateFaqContentTemplate("FaqPage_LabelDataTrackingAndCollectingContent2");
        }

        private DataTemplate CreateDataTrackingAndCollectingContent3Template()
        {
            return CreateFaqContentTemplate("FaqPage_LabelDataTrackingAndCollectingContent3");
        }

        private DataTemplate CreateFaqContentTemplate(string textKey)
        {
            // This factory runs each time the template is instantiated, so every use gets its own
            // label and layout instead of sharing one view.
            return new DataTemplate(() =>
            {
                var contentLabel = new HtmlLabel
                {
                    FontSize = 14,
                    Style = FindStyle("TextOnBackgroundStyle"),
                    Text = (string)new TranslateExtension { Text = textKey }.ProvideValue(null)
                };

                // Thickness is left, top, right, bottom: 20 above the text, 8 below, none at the
                // sides.
                var container = new StackLayout
                {
                    Margin = new Thickness(0, 20, 0, 8)
                };
                container.Children.Add(contentLabel);
                return container;
            });
        }
    }
}
