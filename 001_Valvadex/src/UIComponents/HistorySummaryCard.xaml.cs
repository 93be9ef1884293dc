/*
 * Code-behind for a Xamarin.Forms ContentView whose content comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistorySummaryCard : ContentView
    {
        public HistorySummaryCard()
        {
            // Builds the children declared in the XAML; without it the view stays empty.
            InitializeComponent();
        }
    }
}
