/*
 * Xamarin.Forms page code-behind whose constructor only loads the XAML-declared layout.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class EmailVerificationPage : ContentPage
    {
        public EmailVerificationPage()
        {
            InitializeComponent();
        }
    }
}
