/*
 * Code-behind for a XAML page that builds its compiled layout, then enables the navigation back
 * button.
 */
using Valvadex.Helpers;
using Valvadex.UserControls;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views.Tests
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserControlTestPage : ContentPage
    {
        public UserControlTestPage()
        {
            InitializeComponent();

            // The attached property only takes effect when this page is hosted inside a
            // NavigationPage.
            NavigationPage.SetHasBackButton(this,true);
        }
    }
}
