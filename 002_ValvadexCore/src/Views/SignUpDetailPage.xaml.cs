using Valvadex.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpDetailPage : UserControl.BaseContentPage
    {
        public SignUpDetailPage()
        {
            // InitializeComponent must run first, because it creates AgeEntry, HeightEntry and
            // WeightEntry, which the handlers below use.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Pressing return in each entry moves focus to the next one: age, then height, then
            // weight.
            AgeEntry.Completed += (s, e) =>
            {
                HeightEntry.Focus();
            };
            HeightEntry.Completed += (s, e) =>
            {
                WeightEntry.Focus();
            };
        }
    }
}
