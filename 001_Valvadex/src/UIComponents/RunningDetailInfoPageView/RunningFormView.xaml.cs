/*
 * Code-behind for a content view whose layout lives in compiled XAML; it adds no logic beyond
 * loading that markup.
 */
using Valvadex.Converters;
using Valvadex.Helpers;
using Valvadex.UIComponents;
using Valvadex.UIComponents.RunningDetailInfoPageView;
using Valvadex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents.RunningDetailInfoPageView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunningFormView : ContentView
    {
        public RunningFormView()
        {
            // Builds the elements declared in the XAML, so skipping this call leaves the view
            // empty.
            InitializeComponent();
        }
    }
}
