/*
 * Shows the milestone settings: the constructor turns the switch on unless the stored milestone
 * type is Disable, and copies that state to IsFrequencyEnabled. Flipping the switch saves a new
 * milestone type and enables or disables the frequency row, and tapping that row opens the picker
 * only when it is enabled.
 */
using System;
using Valvadex.Services.Preferences;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views.RunTabOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MilestoneSettingPage
    {
        public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(
            nameof(IsToggled),
            typeof(bool),
            typeof(MilestoneSettingPage),
            false,
            propertyChanged: null);

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }


        public static readonly BindableProperty IsFrequencyEnabledProperty = BindableProperty.Create(
            nameof(IsFrequencyEnabled),
            typeof(bool),
            typeof(MilestoneSettingPage),
            false);

        public bool IsFrequencyEnabled
        {
            get => (bool)GetValue(IsFrequencyEnabledProperty);
            set => SetValue(IsFrequencyEnabledProperty, value);
        }

        public MilestoneSettingPage()
        {
            InitializeComponent();

            // Any stored type other than Disable, such as Kilometer or Mile, leaves the switch on.
            IsToggled = true;

            if (PreferencesHelper.MilestoneType == (int)MilestoneType.Disable)
            {
                IsToggled = false;
            }

            IsFrequencyEnabled = IsToggled;
        }

        private void OnFrequencyTappedEvent(object sender, EventArgs e)
        {
            if (IsFrequencyEnabled)
            {
                // Unfocusing first makes a tap on an already focused picker still end in a fresh
                // Focus call.
                if (FrequencyPicker.IsFocused)
                    FrequencyPicker.Unfocus();
                FrequencyPicker.Focus();
            }
        }

#pragma warning disable S3400
        private void Switch_OnToggled(object sender, ToggledEventArgs e)
#pragma warning restore S3400
        {
            // Disable is written first, so the off case needs no else branch; the on case
            // overwrites it.
            PreferencesHelper.MilestoneType = (int)MilestoneType.Disable;

            IsFrequencyEnabled = false;

            if (e.Value)
            {
                // The unit comes from IsMetric at the moment of toggling, so turning the switch on
                // with IsMetric true stores Kilometer.
                PreferencesHelper.MilestoneType = PreferencesHelper.IsMetric ? (int)MilestoneType.Kilometer : (int)MilestoneType.Mile;

                IsFrequencyEnabled = true;
            }
        }
    }
}
