/*
 * Loads the sign-in page layout and sets the shared localized back caption shown on pages pushed
 * above it.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class SignInPage
    {
        public SignInPage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, TextResources.TextResource.Common_Back);
        }
    }
}
