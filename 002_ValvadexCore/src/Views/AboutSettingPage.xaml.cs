/*
 * Code-behind for a page deriving from BaseContentPage, whose layout comes from XAML compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutSettingPage : Valvadex.Core.UserControl.BaseContentPage
    {
        public AboutSettingPage()
        {
            // Loads the paired XAML markup; the page has no content until this runs.
            InitializeComponent();
        }
    }
}
