/*
 * Xamarin.Forms page; construction just builds its XAML-declared controls, adding no logic.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class EnterNewPasswordPage : ContentPage
    {
        public EnterNewPasswordPage()
        {
            InitializeComponent();
        }
    }
}
