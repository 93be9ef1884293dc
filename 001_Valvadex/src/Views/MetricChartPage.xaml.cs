/*
 * Xamarin.Forms page code-behind; its constructor only builds the XAML-declared layout via
 * InitializeComponent.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class MetricChartPage : ContentPage
    {
        public MetricChartPage()
        {
            InitializeComponent();
        }
    }
}
