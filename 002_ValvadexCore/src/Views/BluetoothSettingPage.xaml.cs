/*
 * A Xamarin.Forms page built from compiled XAML; its list handler clears each selection right
 * after it is made.
 */
using Valvadex.Core.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothSettingPage : BaseContentPage
    {
        public BluetoothSettingPage()
        {
            InitializeComponent();
        }

        void ListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var list = (ListView)sender;
            // Clearing the selection stops the tapped row from staying highlighted, so the same
            // row can be picked again.
            list.SelectedItem = null;
        }
    }
}
