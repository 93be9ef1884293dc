/*
 * Loads the page's XAML, then hides the Apple Health section on platforms other than iOS.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectedServicesPage : ContentPage
    {
        public ConnectedServicesPage()
        {
            // Must run before the platform check, since it creates AppleHealthLayout from the
            // XAML.
            InitializeComponent();
            if (Device.RuntimePlatform != Device.iOS)
            {
                AppleHealthLayout.IsVisible = false;
            }
        }
    }
}
