using Valvadex.Core.App;
using Valvadex.Core.App.Valvadex;
using Valvadex.Core.Helpers;
using Valvadex.Core.Services.Navigation;
using Valvadex.Core.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordResetPage : BaseContentPage
    {
        public PasswordResetPage()
        {
            InitializeComponent();
        }
    }
}
