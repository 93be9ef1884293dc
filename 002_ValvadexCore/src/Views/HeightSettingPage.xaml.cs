/*
 * Code-behind for a XAML page compiled at build time; it derives from BaseContentPage and adds no
 * logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeightSettingPage : Valvadex.Core.UserControl.BaseContentPage
    {
        public HeightSettingPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
