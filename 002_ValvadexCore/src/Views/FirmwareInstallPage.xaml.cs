/*
 * Shows a page built from its XAML that keeps the hardware back button from leaving it.
 */
using Valvadex.Core.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    public partial class FirmwareInstallPage : BaseContentPage
    {
        public FirmwareInstallPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page stays open.
            return true;
        }
    }
}
