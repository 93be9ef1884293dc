/*
 * Code-behind for a XAML page, compiled at build time, that builds its markup when constructed.
 */
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoticePage
    {
        public NoticePage()
        {
            InitializeComponent();
        }
    }
}
