/*
 * Xamarin.Forms page whose layout is declared in XAML and compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Valvadex.Views {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AboutUsPage : global::Xamarin.Forms.ContentPage {
        
        public AboutUsPage() {
            // Without this call the page stays empty.
            this.InitializeComponent();
        }
    }
}
