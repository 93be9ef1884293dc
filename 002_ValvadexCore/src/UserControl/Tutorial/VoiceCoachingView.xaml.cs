/*
 * Xamarin.Forms content view whose layout is defined entirely in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoiceCoachingView : ContentView
    {
        public VoiceCoachingView()
        {
            // Loads the XAML-defined elements; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
