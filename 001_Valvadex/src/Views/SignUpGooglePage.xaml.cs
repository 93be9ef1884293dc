/*
 * Code-behind for a second sign-up form with the same required-field asterisks and the same
 * country picker that opens on tap.
 */
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class SignUpGooglePage : ContentPage
    {
        public SignUpGooglePage() 
        {
        InitializeComponent ();
        
        EmailEntry.Placeholder += "*";
        FirstNameEntry.Placeholder += "*";
        CountryOfResidenceLabel.Text += "*";
        }

        private void InvokeCountryPicker(object sender, EventArgs tapEventArgs)
        {
        // Clearing focus first lets the next Focus call open the picker again.
        if (CountryPicker.IsFocused)
        {
        CountryPicker.Unfocus();
        }
        
        CountryPicker.Focus();
        }
    }
}
