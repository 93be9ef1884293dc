using Valvadex.Helpers;
using Valvadex.ViewModels.Tabs;
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class RunTabPage : ContentPage
    {
        public RunTabPage()
        {
            InitializeComponent();
        }
    }
}
