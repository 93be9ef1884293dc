/*
 * Code-behind for a Xamarin.Forms header view whose layout comes from compiled XAML.
 */
using Valvadex.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryListHeaderView : ContentView
    {
        public HistoryListHeaderView()
        {
            // Builds the XAML-defined child elements, which stay unset until this runs.
            InitializeComponent();
        }
    }
}
