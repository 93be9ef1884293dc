/*
 * Code-behind for a ContentView whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents.RunningDetailInfoPageView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplitsView : ContentView
    {
        public SplitsView()
        {
            // Builds the XAML-declared content; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
