/*
 * Builds the FAQ page's device-and-connection answer templates: when instantiated, each one
 * creates an HTML label with translated text and a looked-up style inside a padded stack layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Valvadex.Helpers;
using Prism.Navigation;
using Valvadex.UIComponents;
using Valvadex.Models;
using Valvadex.Services;
using Rg.Plugins.Popup.Services;
using Prism.Services;
using Acr.UserDialogs;
using LabelHtml.Forms.Plugin.Abstractions;

namespace Valvadex.Views
{
    public partial class FaqPage : ContentPage
    {
        /// <summary>
        /// Expression-bodied, so every read returns a new DataTemplate instance.
        /// </summary>
        private DataTemplate DeviceAndConnectionContent1Template =>
            CreateHtmlContentTemplate("FaqPage_LabelDeviceAndConnectionContent1");

        private DataTemplate DeviceAndConnectionContent2Template =>
            CreateHtmlContentTemplate("FaqPage_LabelDeviceAndConnectionContent2");

        private DataTemplate CreateHtmlContentTemplate(string textKey)
        {
            // The factory runs each time the template is instantiated, so every use gets its own
            // label and layout.
            return new DataTemplate(() =>
            {
                var label = new HtmlLabel
                {
                    FontSize = 14,
                    Style = FindStyle("TextOnBackgroundStyle"),
                    Text = Translate(textKey)
                };

                var layout = new StackLayout
                {
                    Margin = new Thickness(0, 20, 0, 8)
                };
                layout.Children.Add(label);
                return layout;
            });
        }

        private Style FindStyle(string key)
        {
            // Page resources take precedence over application resources; a value found under the
            // key that is not a Style yields null instead of falling through.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }

        private static string Translate(string key)
        {
            // ProvideValue is called with a null service provider, and a non-string result becomes
            // null through the as cast.
            return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null) as string;
        }
    }
}
