/*
 * Page code that opens a country picker on tap and blocks the hardware back button.
 */
using System;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class DetectEuPage : ContentPage
    {
        public DetectEuPage()
        {
            InitializeComponent();
        }

        private void InvokeCountryPicker(object sender, EventArgs tapEventArgs)
        {
            // Dropping focus first lets Focus reopen a picker that is already focused.
            if (CountryPicker.IsFocused)
            {
                CountryPicker.Unfocus();
            }

            CountryPicker.Focus();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press.
            return true;
        }
    }
}
