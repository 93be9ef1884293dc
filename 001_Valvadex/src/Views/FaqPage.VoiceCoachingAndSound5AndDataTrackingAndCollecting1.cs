/*
 * Builds FAQ answer paragraphs: each template's factory passes a resource key to
 * CreateContentParagraph, which translates it and shows the text in an HTML label inside a spaced
 * stack layout.
 */
using Valvadex.Helpers;
using LabelHtml.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class FaqPage : ContentPage
    {
        private DataTemplate CreateVoiceCoachingAndSoundContent5Template()
        {
            // The factory runs on each instantiation, so every use gets its own new view.
            return new DataTemplate(() => CreateContentParagraph("FaqPage_LabelVoiceCoachingAndSoundContent5"));
        }

        private DataTemplate CreateDataTrackingAndCollectingContent1Template()
        {
            return new DataTemplate(() => CreateContentParagraph("FaqPage_LabelDataTrackingAndCollectingContent1"));
        }

        private View CreateContentParagraph(string textKey)
        {
            var translation = new TranslateExtension { Text = textKey };

            var label = new HtmlLabel
            {
                FontSize = 14,
                Style = FindStyle("TextOnBackgroundStyle"),
                Text = (string)translation.ProvideValue(null)
            };

            var layout = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 8)
            };
            layout.Children.Add(label);
            return layout;
        }
    }
}
