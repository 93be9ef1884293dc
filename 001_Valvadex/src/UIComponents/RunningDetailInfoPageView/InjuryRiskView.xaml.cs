/*
 * Code-behind for a compiled XAML content view that only loads its markup.
 */
using Valvadex.ViewModels;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Valvadex.UIComponents.RunningDetailInfoPageView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InjuryRiskView : ContentView
    {
        public InjuryRiskView()
        {
            // Builds the XAML-declared elements; named children stay null until this runs.
            InitializeComponent();
        }
    }
}
