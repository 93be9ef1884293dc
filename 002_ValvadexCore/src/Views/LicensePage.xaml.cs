/*
 * Builds a XAML-compiled page from its markup and shows it without a navigation bar.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicensePage : Valvadex.Core.UserControl.BaseContentPage
    {
        public LicensePage()
        {
            InitializeComponent();
            // This only has an effect when the page is shown inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
