/*
 * Code-behind for an LED settings page: it refocuses the mode and effect pickers when triggered,
 * snaps the brightness and period sliders to fixed steps, and blocks the back button while busy.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LedSettingPage : UserControl.BaseContentPage
    {
        public LedSettingPage()
        {
            InitializeComponent();
        }

        public void TriggerModePicker(object sender, EventArgs e)
        {
            // Unfocusing first lets the following Focus call take effect even when the picker
            // already has focus.
            if (HiddenModePicker.IsFocused){
                HiddenModePicker.Unfocus();
            }
            HiddenModePicker.Focus();
        }

        public void TriggerEffectPicker(object sender, EventArgs e)
        {
            if (HiddenEffectPicker.IsFocused)
            {
                HiddenEffectPicker.Unfocus();
            }
            HiddenEffectPicker.Focus();
        }

        public void OnBrightnessValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Snaps brightness to whole numbers; Math.Round uses banker's rounding, so 2.5 becomes
            // 2.
            var roundedValue = System.Math.Round(e.NewValue);
            BrightnessSlider.Value = roundedValue;
        }

        public void OnPeriodValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Snaps the period to 0.5 steps: 1.3 / 0.5 = 2.6, which rounds to 3, giving 1.5.
            var roundedValue = System.Math.Round(e.NewValue / 0.5);
            PeriodSlider.Value = roundedValue * 0.5;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so back navigation is blocked only while
            // IsBusy is true.
            return IsBusy;
        }
    }
}
