/*
 * Declares a XAML-compiled page that blocks the hardware back button while it is shown.
 */
using Valvadex.Core.Support.i18n;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AfterRunningPage : UserControl.BaseContentPage
    {
        public AfterRunningPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so default back navigation does not
            // run.
            return true;
        }
    }
}
