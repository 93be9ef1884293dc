/*
 * Reusable block that shows a metric's title and value and an optional chart image, stacked
 * vertically. The three bindable properties drive the children through bindings set up in the
 * constructor.
 */
using Xamarin.Forms;

namespace Valvadex.UIComponents
{
    /// <summary>
    /// 러닝 상세의 지표 하나: 제목과 값, 차트 버튼
    /// </summary>
    public class MetricView : ContentView
    {
        /// <summary>
        /// Title and Text default to null, which leaves the labels empty. IsChartButtonVisible
        /// defaults to false, so the chart image stays hidden until it is set.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(MetricView), null);
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(MetricView), null);
        public static readonly BindableProperty IsChartButtonVisibleProperty =
            BindableProperty.Create(nameof(IsChartButtonVisible), typeof(bool), typeof(MetricView), false);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsChartButtonVisible
        {
            get => (bool)GetValue(IsChartButtonVisibleProperty);
            set => SetValue(IsChartButtonVisibleProperty, value);
        }

        public MetricView()
        {
            var titleLabel = new Label();
            // These bindings name this view as their source, so they keep following these
            // properties whatever BindingContext the view is given.
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            var textLabel = new Label { FontAttributes = FontAttributes.Bold };
            textLabel.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            var chartButton = new Image { Source = "image_metricview_chart" };
            // IsVisibleProperty here is the inherited VisualElement property, bound on the image
            // rather than on the view itself.
            chartButton.SetBinding(IsVisibleProperty, new Binding(nameof(IsChartButtonVisible), source: this));
            // Thickness(16, 11) puts 16 on the left and right and 11 on the top and bottom.
            Content = new StackLayout { Padding = new Thickness(16, 11), Children = { titleLabel, textLabel, chartButton } };
        }
    }
}
