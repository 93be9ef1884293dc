/*
 * Code-behind for a XAML page based on BaseContentPage; constructing it just loads its compiled
 * markup.
 */
using Valvadex.Core.UserControl;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgeSettingPage : BaseContentPage
    {
        public AgeSettingPage()
        {
            // Builds the elements declared in the XAML; skipping it leaves the page empty.
            InitializeComponent();
        }
    }
}
