/*
 * Code-behind that loads the settings tab's XAML layout on construction.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class SettingTabPage : ContentPage
    {
        public SettingTabPage()
        {
            InitializeComponent();
        }
    }
}
