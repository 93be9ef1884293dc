/*
 * Code-behind that only loads the loading page's compiled XAML into a BaseContentPage.
 */
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : UserControl.BaseContentPage
    {
        public LoadingPage()
        {
            InitializeComponent();
        }
    }
}
