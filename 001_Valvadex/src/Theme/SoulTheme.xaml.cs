/*
 * Builds the SoulTheme type, whose constructor loads its compiled XAML markup through
 * InitializeComponent.
 */
using Xamarin.Forms.Xaml;

namespace Valvadex.Theme
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoulTheme
    {
        public SoulTheme()
        {
            InitializeComponent();
        }

    }
}
