/*
 * Code-behind for a Xamarin.Forms page; the constructor just builds the XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class ForgotPasswordCheckEmailPage : ContentPage
    {
        public ForgotPasswordCheckEmailPage()
        {
            InitializeComponent();
        }
    }
}
