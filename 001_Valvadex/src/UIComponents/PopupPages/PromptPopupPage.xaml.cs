/*
 * Code-behind for a popup page that loads its compiled XAML and closes itself when the hardware
 * back button is pressed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Valvadex.UIComponents.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromptPopupPage : PopupPage
    {
	    public PromptPopupPage ()
        {
			InitializeComponent();
        }

        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
        }

	    protected override bool OnBackButtonPressed()
	    {
		    // Returning true marks the back press as handled, so only this popup is popped.
		    PopupNavigation.Instance.PopAsync(true);
		    return true;
	    }
    }
}
