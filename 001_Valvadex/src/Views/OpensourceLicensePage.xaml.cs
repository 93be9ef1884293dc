/*
 * Code-behind that loads the license page's XAML layout on construction.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class OpensourceLicensePage : ContentPage
    {
        public OpensourceLicensePage()
        {
            InitializeComponent();
        }
    }
}
