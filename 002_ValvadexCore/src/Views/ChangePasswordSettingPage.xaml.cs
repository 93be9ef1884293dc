/*
 * Code-behind for a XAML-compiled page, adding no logic beyond its base page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Valvadex.Core.Support.i18n;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordSettingPage : Valvadex.Core.UserControl.BaseContentPage
    {
        public ChangePasswordSettingPage()
        {
            // Builds the XAML-defined controls, so code using them must follow this call.
            InitializeComponent();
        }
    }
}
