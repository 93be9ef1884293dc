/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Valvadex.Helpers;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LegalPrivacyPage : ContentPage
    {
        public LegalPrivacyPage()
        {
            // Builds the XAML-declared controls, so they exist only after this call.
            InitializeComponent();
        }
    }
}
