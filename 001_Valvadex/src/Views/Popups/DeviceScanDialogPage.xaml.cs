/*
 * Popup page whose layout comes from compiled XAML and which stays open when the hardware back
 * button is pressed.
 */
using Prism;
using Prism.Ioc;
using Prism.Behaviors;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Valvadex.Helpers;
using Valvadex.ViewModels;

namespace Valvadex.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceScanDialogPage : PopupPage
    {
        public DeviceScanDialogPage()
        {
            // Builds the controls declared in the page's XAML; the class attribute has that XAML
            // compiled ahead of time.
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the default back action is
            // skipped and the popup stays open.
            return true;
        }
    }
}
