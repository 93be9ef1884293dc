/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunningFormSummaryView : ContentView
    {
        public RunningFormSummaryView()
        {
            // Builds the XAML-declared child elements; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
