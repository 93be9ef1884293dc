/*
 * Code-behind for a compiled-XAML Xamarin.Forms page built on the shared base content page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Valvadex.Core.Support;
using Naxam.Controls.Forms;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResendEmailPage : UserControl.BaseContentPage
    {
        public ResendEmailPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
