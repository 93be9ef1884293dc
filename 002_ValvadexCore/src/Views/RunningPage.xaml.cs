/*
 * Page whose logo height is recomputed on every size change, as its current width times an
 * application-wide ratio resource.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]    
    public partial class RunningPage : Valvadex.Core.UserControl.BaseContentPage
    {
        public RunningPage()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ResourceDictionary rd = Application.Current.Resources;
            // Without this resource the logo height is left as it was.
            if (rd.ContainsKey("LogoWidthHeightRatio"))
            {
                var logoWidthHeightRatio = (double)rd["LogoWidthHeightRatio"];        
                // For example, a width of 200 and a ratio of 0.5 give a height of 100.
                MainLogo.HeightRequest = MainLogo.Width * logoWidthHeightRatio;
            }
        }
    }
}
