/*
 * A Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GpsView : ContentView
    {
        public GpsView()
        {
            // Builds the XAML-declared content; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
