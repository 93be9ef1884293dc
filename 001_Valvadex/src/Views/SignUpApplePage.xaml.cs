/*
 * Code-behind for a sign-up page that appends an asterisk to three field captions after the XAML
 * loads, and gives focus to the country picker when its handler runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpApplePage : ContentPage
    {
        public SignUpApplePage()
        {
            InitializeComponent();

            // This must follow InitializeComponent, which creates these named elements.
            EmailEntry.Placeholder += "*";
            FirstNameEntry.Placeholder += "*";
            CountryOfResidenceLabel.Text += "*";
        }

        private void InvokeCountryPicker(object sender, System.EventArgs tapEventArgs)
        {
            // An already focused picker is unfocused first, so the following Focus call moves
            // focus onto it again.
            if (CountryPicker.IsFocused)
            {
                CountryPicker.Unfocus();
            }
            CountryPicker.Focus();
        }
    }
}
