/*
 * Content view that keeps its logo's height in proportion to its width each time the view is given
 * a size.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppLogoView : ContentView
    {
        public AppLogoView()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            var resources = Application.Current.Resources;
            if (resources.ContainsKey("LogoWidthHeightRatio"))
            {
                double ratio = (double)resources["LogoWidthHeightRatio"];
                // For example, a logo 200 wide with a resource value of 0.5 gets a height request
                // of 100; if the key is missing, the height is left as it is.
                this.MainLogo.HeightRequest = this.MainLogo.Width * ratio;
            }
        }
    }
}
