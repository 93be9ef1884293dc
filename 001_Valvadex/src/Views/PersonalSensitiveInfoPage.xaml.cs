/*
 * Loads the page's layout defined in XAML and adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class PersonalSensitiveInfoPage : ContentPage
    {
        public PersonalSensitiveInfoPage()
        {
            InitializeComponent();
        }
    }
}
