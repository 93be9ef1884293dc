/*
 * Builds the sign-up account page, marks required fields with an asterisk, and opens the country
 * picker from a tap handler.
 */
using System;
using Xamarin.Forms;
using Valvadex.TextResources;

namespace Valvadex.Views
{
    public partial class SignUpAccountPage
    {
        public SignUpAccountPage()
        {
            InitializeComponent();

            NavigationPage.SetBackButtonTitle(this, TextResource.Common_Back);

            // These run after InitializeComponent, so each asterisk follows the text the XAML set.
            EmailEntry.Placeholder += "*";
            PasswordEntry.Placeholder += "*";
            FirstNameEntry.Placeholder += "*";
            CountryOfResidenceLabel.Text += "*";
        }

        private void InvokeCountryPicker(object sender, EventArgs tapEventArgs)
        {
            // Unfocusing first means Focus still fires when the picker already holds focus.
            if (this.CountryPicker.IsFocused)
            {
                this.CountryPicker.Unfocus();
            }

            this.CountryPicker.Focus();
        }
    }
}
