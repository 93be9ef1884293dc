/*
 * Sign-in page without a navigation bar: finishing the username moves focus to the password, and
 * each resize sets the logo's height from its width and an app-wide ratio resource.
 */
using Valvadex.Core.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignInPage : BaseContentPage
    {
        public SignInPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // Pressing return on the username field moves focus to the password field.
            UsernameEntry.Completed += delegate
            {
                PasswordEntry.Focus();
            };
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            Device.BeginInvokeOnMainThread(() =>
            {
                var currentResources = Application.Current.Resources;

                if (currentResources.ContainsKey("LogoWidthHeightRatio") == true)
                {
                    var logoRatio = (double)currentResources["LogoWidthHeightRatio"];
                    // For example, a width of 200 and a ratio of 0.5 give a height of 100; the
                    // cast requires the resource to be a double.
                    MainLogo.HeightRequest = MainLogo.Width * logoRatio;
                }
            });
        }
    }
}
