/*
 * Builds a Xamarin.Forms tutorial view and hides its close-button area when the stored preference
 * reports a first login.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Valvadex.Core.Support;
using Settings = Valvadex.Services.Preferences.PreferencesHelper;

namespace Valvadex.Core.UserControl.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectBluetoothView : ContentView
    {
        public ConnectBluetoothView()
        {
            InitializeComponent();
            // Checked after InitializeComponent so CloseButtonLayout exists; on later logins its
            // visibility is left unchanged.
            if (Settings.IsFirstLogin)
            {
                CloseButtonLayout.IsVisible = false;
            }
        }
    }
}
