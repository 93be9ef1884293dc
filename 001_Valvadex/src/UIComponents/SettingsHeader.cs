/*
 * Section heading for settings lists: a single bold label bound to Title.
 */
using Xamarin.Forms;

namespace Valvadex.UIComponents
{
    /// <summary>
    /// 설정 목록의 구역 제목
    /// </summary>
    public class SettingsHeader : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(SettingsHeader), null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public SettingsHeader()
        {
            var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            // The Thickness order is left, top, right, bottom, so the heading gets 24 of space
            // above it and 8 below.
            Content = new StackLayout { Padding = new Thickness(16, 24, 16, 8), Children = { titleLabel } };
        }
    }
}
