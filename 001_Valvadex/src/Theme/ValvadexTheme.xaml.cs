/*
 * Builds a Xamarin.Forms resource dictionary whose entries come from the XAML markup paired with
 * this class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Theme {
    public partial class ValvadexTheme : ResourceDictionary {
        public ValvadexTheme() {
            InitializeComponent();
        }

        private void __InitComponentRuntime() {
            // Parses the XAML tied to this type at runtime and adds its resources to this
            // dictionary.
            this.LoadFromXaml(typeof(ValvadexTheme));
        }
    }
}
