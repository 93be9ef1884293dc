/*
 * Code-behind that only loads the history page's compiled XAML into a BaseContentPage.
 */
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryPage : UserControl.BaseContentPage
    {
        public HistoryPage()
        {
            InitializeComponent();
        }
    }
}
