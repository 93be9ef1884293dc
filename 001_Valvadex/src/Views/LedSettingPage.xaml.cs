/*
 * Page code-behind that loads its compiled XAML and, from an event handler, focuses the LED status
 * picker so its selection opens.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LedSettingPage : ContentPage
    {
        public LedSettingPage()
        {
            InitializeComponent();
        }

        void InvokeLedStatusPicker(object sender, System.EventArgs eventArgs)
        {
            // Unfocusing first makes the next Focus call a new focus change, even when the picker
            // already has focus.
            if (LedStatusPicker.IsFocused)
            {
                LedStatusPicker.Unfocus();
            }
            LedStatusPicker.Focus();
        }
    }
}
