/*
 * A XAML-compiled page that ignores the hardware back button while it is shown.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmwareProgressPage : ContentPage
    {
        public FirmwareProgressPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the page is not popped.
            return true;
        }
    }
}
