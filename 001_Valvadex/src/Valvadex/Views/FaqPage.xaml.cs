using Valvadex.Helpers;
using LabelHtml.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqPage : ContentPage
    {
        private DataTemplate OthersContent1Template
        {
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
            label.Text = (string)new TranslateExtension { Text = textKey }.ProvideValue(null);

            layout.Children.Add(label);
            return layout;
        }

        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return (Style)value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return (Style)value;
            return null;
        }
    }
}
