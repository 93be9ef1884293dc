/*
 * Code-behind for a XAML-compiled view; the constructor only builds its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MetricChart : ContentView
    {
        public MetricChart()
        {
            // Without this generated call the view's XAML children are never created.
            InitializeComponent();
        }
    }
}
