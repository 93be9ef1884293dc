using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Theme {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValvadexTheme : ResourceDictionary {
        public ValvadexTheme() {
            InitializeComponent();
        }
    }
}
