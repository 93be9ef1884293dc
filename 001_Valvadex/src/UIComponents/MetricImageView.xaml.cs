/*
 * Exposes an image source and a chart-button visibility flag as two-way bindable properties of a
 * reusable view, whose XAML content binds to them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MetricImageView : ContentView
  {
    public static readonly BindableProperty SourceProperty =
      BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(MetricImageView), null, BindingMode.TwoWay);

    public ImageSource Source
    {
      get { return (ImageSource)GetValue(SourceProperty); }
      set { SetValue(SourceProperty, value); }
    }

    public static readonly BindableProperty IsChartButtonVisibleProperty =
      BindableProperty.Create(nameof(IsChartButtonVisible), typeof(bool), typeof(MetricImageView), false, BindingMode.TwoWay);

    public bool IsChartButtonVisible
    {
      get { return (bool)GetValue(IsChartButtonVisibleProperty); }
      set { SetValue(IsChartButtonVisibleProperty, value); }
    }

    public MetricImageView()
    {
      InitializeComponent();
      // Must follow InitializeComponent, which builds Content; the inner elements then bind to
      // this view's own properties instead of the context they would inherit.
      Content.BindingContext = this;
    }
  }
}
