/*
 * Tap handlers that open pickers declared in the page's XAML layout. Each handler removes focus
 * from its picker before focusing it again, so a tap on a picker that is already focused still
 * goes through a fresh focus. The height handler chooses between the centimetre picker and the
 * feet picker from the shared metric setting in PreferencesHelper.
 */
using System;
using Xamarin.Forms;
using Valvadex.Services.Preferences;

namespace Valvadex.Views
{
    public partial class ProfilePage : ContentPage
    {
        public ProfilePage()
        {
            InitializeComponent();
        }
        
        void InvokeDateOfBirthPicker(object sender, EventArgs eventArgs)
        {
            // Unfocusing first means the Focus call below always starts from an unfocused picker,
            // even when it is tapped while already focused.
            if (DateOfBirthPicker.IsFocused)
            {
                DateOfBirthPicker.Unfocus();
            }
            
            DateOfBirthPicker.Focus();
        }

        void InvokeSexPicker(object sender, EventArgs eventArgs)
        {
            if (SexPicker.IsFocused)
            {
                SexPicker.Unfocus();
            }
            
            SexPicker.Focus();
        }

        void InvokeHeightPicker(object sender, EventArgs eventArgs)
        {
            if (HeightCmPicker.IsFocused)
            {
                HeightCmPicker.Unfocus();
            }
            
            if (HeightFtPicker.IsFocused)
            {
                HeightFtPicker.Unfocus();
            }
            
            // IsMetric is read at tap time, so changing the unit system changes which height
            // picker opens next. Both height pickers were unfocused above, so the other one cannot
            // stay focused.
            if (PreferencesHelper.IsMetric)
            {
                HeightCmPicker.Focus();
            }
            
            if (!PreferencesHelper.IsMetric)
            {
                HeightFtPicker.Focus();
            }
        }

        void InvokeUnitSystemPicker(object sender, EventArgs eventArgs)
        {
            if (UnitSystemPicker.IsFocused)
            {
                UnitSystemPicker.Unfocus();
            }
            
            UnitSystemPicker.Focus();
        }
    }
}
