/*
 * Code-behind whose constructor only loads the view's layout from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl
{
    public partial class ActivitySummaryView : ContentView
    {
        public ActivitySummaryView()
        {
            InitializeComponent();
        }
    }
}
