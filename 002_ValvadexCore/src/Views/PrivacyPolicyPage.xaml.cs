/*
 * Code-behind for a XAML-compiled page derived from BaseContentPage, with no logic of its own.
 */
using Valvadex.Core.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyPage : BaseContentPage {
        public PrivacyPolicyPage() {
            // Builds the page's elements from the compiled XAML; call this before using any named
            // element.
            InitializeComponent();
        }
    }
}
