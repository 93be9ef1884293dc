/*
 * Xamarin.Forms page whose content comes entirely from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views.RunTabOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaceSettingPage : ContentPage
    {
        public PaceSettingPage()
        {
            // Builds the controls declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
