/*
 * Code-behind for a XAML-compiled page; its constructor only builds the controls declared in the
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;
using Prism.Commands;

using Valvadex.Core.Models;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPage : UserControl.BaseContentPage
    {
        public SettingPage()
        {
            // Named XAML elements stay null until this call runs, so it must come first.
            InitializeComponent();
        }
    }
}
