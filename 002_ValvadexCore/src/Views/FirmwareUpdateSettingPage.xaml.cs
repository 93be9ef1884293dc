/*
 * Code-behind for a page whose layout is declared in XAML, compiled at build time.
 */
using Valvadex.Core.Support;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmwareUpdateSettingPage : UserControl.BaseContentPage
    {
        public FirmwareUpdateSettingPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
