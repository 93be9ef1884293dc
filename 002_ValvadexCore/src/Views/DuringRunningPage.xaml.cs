/*
 * Code-behind for a compiled-XAML Xamarin.Forms page that ignores the Android hardware back button
 * while shown.
 */
using Valvadex.Core.UserControl;
using Valvadex.Core.ViewModels;
using DryIoc;
using nexus.protocols.ble;
using nexus.protocols.ble.scan;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DuringRunningPage : ExtendedPage
    {
        public DuringRunningPage()
        {
            InitializeComponent();
        }

        //监听android Back事件
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the page is never popped by back.
            return true;
        }
    }
}
