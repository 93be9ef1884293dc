/*
 * Loads the run tab's layout defined in XAML and adds no behaviour here.
 */
using Valvadex.Helpers;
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
