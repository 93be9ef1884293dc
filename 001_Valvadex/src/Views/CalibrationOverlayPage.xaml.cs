/*
 * A Xamarin.Forms page, with its XAML compiled, that the device back button cannot close.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;
using Valvadex.ViewModels;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalibrationOverlayPage : ContentPage
    {
        public CalibrationOverlayPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the page is not popped.
            return true;  //なにもしてない
        }
    }
}
