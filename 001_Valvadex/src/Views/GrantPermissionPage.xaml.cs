/*
 * Code-behind for a page that builds its XAML layout and blocks back navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class GrantPermissionPage : ContentPage
    {
        public GrantPermissionPage()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Returning true marks the back press as handled, so the page stays shown.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

    }
}
