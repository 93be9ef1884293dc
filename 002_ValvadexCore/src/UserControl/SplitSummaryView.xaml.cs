/*
 * A Xamarin.Forms content view built from compiled XAML that clears its list's selection whenever
 * an item is tapped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplitSummaryView : ContentView
    {
        public SplitSummaryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resetting SelectedItem after each tap keeps the tapped row from staying highlighted.
        /// </summary>
        void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
