/*
 * Theme resource dictionary whose entries come from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]    
    public partial class BaseTheme : ResourceDictionary
    {
        public BaseTheme()
        {
            // Loads the XAML-declared resources; without it the dictionary stays empty.
            InitializeComponent();
        }
    }
}
