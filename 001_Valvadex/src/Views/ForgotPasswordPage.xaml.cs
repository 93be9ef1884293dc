/*
 * Code-behind for a Xamarin.Forms page whose constructor loads only its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class ForgotPasswordPage : ContentPage
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
        }
    }
}
