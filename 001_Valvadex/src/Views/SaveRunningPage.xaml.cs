/*
 * Xamarin.Forms page built from compiled XAML that ignores the hardware back button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Microsoft.AppCenter.Analytics;

using Valvadex.Helpers;
using Valvadex.UserControls;

namespace Valvadex.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SaveRunningPage : ContentPage
	{
		public SaveRunningPage()
		{
			InitializeComponent();
		}

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the page stays instead of being
            // popped.
            return true;
        }
    }
}
