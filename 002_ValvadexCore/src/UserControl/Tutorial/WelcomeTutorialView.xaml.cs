/*
 * Builds a tutorial view from compiled XAML, hiding the close button on first login and turning on
 * the earphone element's InvalidateLayoutAfterLoaded flag.
 */
using Settings = Valvadex.Services.Preferences.PreferencesHelper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl.Tutorial {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class WelcomeTutorialView : ContentView {
        public WelcomeTutorialView () {
            // Must run first: it creates CloseButtonLayout and earphone, which the lines below
            // use.
            InitializeComponent ();
            if (Settings.IsFirstLogin) {
                CloseButtonLayout.IsVisible = false;
            }
            earphone.InvalidateLayoutAfterLoaded = true;
        }
    }
}
