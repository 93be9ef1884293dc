/*
 * Code-behind for a XAML page, compiled ahead of time, that only loads its markup-defined layout.
 */
using Valvadex.Core.UserControl;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurveDrawingTestPage : BaseContentPage
    {
        public CurveDrawingTestPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
