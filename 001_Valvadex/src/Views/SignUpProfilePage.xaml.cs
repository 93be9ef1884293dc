/*
 * Code-behind for the profile sign-up page. Its tap handlers open the date-of-birth, sex,
 * unit-system and height pickers. Each handler removes any existing focus before calling Focus, so
 * a repeat tap opens the picker again. Height has two pickers, and the shared
 * PreferencesHelper.IsMetric setting decides which one opens.
 */
using System;
using System.CodeDom.Compiler;
using Valvadex.Services.Preferences;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class SignUpProfilePage : ContentPage
    {
        public SignUpProfilePage()
        {
            InitializeComponent();
        }

        private void InvokeDateOfBirthPicker(object sender, EventArgs eventArgs)
        {
            if (DateOfBirthPicker.IsFocused)
            {
                DateOfBirthPicker.Unfocus();
            }
            DateOfBirthPicker.Focus();
        }

        private void InvokeSexPicker(object sender, EventArgs eventArgs)
        {
            if (SexPicker.IsFocused)
            {
                SexPicker.Unfocus();
            }
            SexPicker.Focus();
        }

        /// <summary>
        /// Both height pickers lose focus first, whatever the current unit system is.
        /// </summary>
        private void InvokeHeightPicker(object sender, EventArgs eventArgs)
        {
            if (HeightCmPicker.IsFocused)
            {
                HeightCmPicker.Unfocus();
            }
            if (HeightFtPicker.IsFocused)
            {
                HeightFtPicker.Unfocus();
            }

            // Only one picker gets focus: the centimetre picker when IsMetric is true, otherwise
            // the feet picker.
            if (PreferencesHelper.IsMetric)
            {
                HeightCmPicker.Focus();
            }
            if (!PreferencesHelper.IsMetric)
            {
                HeightFtPicker.Focus();
            }
        }

        private void InvokeUnitSystemPicker(object sender, EventArgs eventArgs)
        {
            if (UnitSystemPicker.IsFocused)
            {
                UnitSystemPicker.Unfocus();
            }
            UnitSystemPicker.Focus();
        }
    }
}
