/*
 * Builds two FAQ answer templates for the "others" section; each template's factory creates a
 * stack layout holding one HTML label whose text is looked up by resource key and styled from a
 * named style.
 */
using Valvadex.Helpers;
using LabelHtml.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class FaqPage : ContentPage
    {
        private DataTemplate OthersContent1Template
        {
            // A new template is returned on each get, and its factory builds fresh views each time
            // it is used.
            get { return new DataTemplate(() => CreateOthersContent("FaqPage_LabelOthersContent1")); }
        }

        private DataTemplate OthersContent2Template
        {
            get { return new DataTemplate(() => CreateOthersContent("FaqPage_LabelOthersContent2")); }
        }

        private View CreateOthersContent(string textKey)
        {
            var layout = new StackLayout
            {
                Margin = new Thickness(0d, 20d, 0d, 8d)
            };

            var label = new HtmlLabel();
            label.FontSize = 14d;
            label.Style = FindStyle("TextOnBackgroundStyle");
            // The translated string is read once here, so the label keeps that text after the view
            // is created.
            label.Text = (string)new TranslateExtension { Text = textKey }.ProvideValue(null);

            layout.Children.Add(label);
            return layout;
        }
    }
}
