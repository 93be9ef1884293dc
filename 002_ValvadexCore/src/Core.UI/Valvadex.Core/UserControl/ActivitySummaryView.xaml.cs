using Corcav.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivitySummaryView : ContentView
    {
        public ActivitySummaryView()
        {
            InitializeComponent();
        }
    }
}
