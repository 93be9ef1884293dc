/*
 * Builds FAQ data-tracking answers 4 and 5 as data templates whose factories share one helper that
 * turns a translation key into a styled HTML label inside a margined stack layout.
 */
using Valvadex.Helpers;
using LabelHtml.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views {

    public partial class FaqPage : global::Xamarin.Forms.ContentPage
    {
        private DataTemplate CreateDataTrackingAndCollectingContent4Template()
        {
            // The lambda runs on each instantiation, giving every use a fresh view.
            return new DataTemplate(() => CreateHtmlContent("FaqPage_LabelDataTrackingAndCollectingContent4"));
        }

        private DataTemplate CreateDataTrackingAndCollectingContent5Template()
        {
            return new DataTemplate(() => CreateHtmlContent("FaqPage_LabelDataTrackingAndCollectingContent5"));
        }

        private View CreateHtmlContent(string textKey)
        {
            var htmlLabel = new HtmlLabel
            {
                FontSize = 14,
                Style = FindStyle("TextOnBackgroundStyle"),
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = textKey }).ProvideValue(null)
            };

            var stackLayout = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 8)
            };
            stackLayout.Children.Add(htmlLabel);
            return stackLayout;
        }
    }
}
