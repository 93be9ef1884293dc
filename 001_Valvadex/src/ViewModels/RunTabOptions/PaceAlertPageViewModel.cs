/*
 * Backs the pace-alert settings screen: two enable switches that write straight through to
 * PreferencesHelper, and two thresholds shown as pace per kilometre or per mile. Thresholds are
 * edited on PaceSettingPage, which receives the allowed range and current value as navigation
 * parameters and stores the new speed when it is left. OnNavigatedTo here re-reads both stored
 * speeds, so the displayed paces refresh on return. A master toggle switches both alerts together.
 */
using System;

using Valvadex.Support.Math;
using Valvadex.TextResources;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Commands;
using Valvadex.Services.Preferences;

namespace Valvadex.ViewModels.RunTabOptions
{
    public class PaceAlertPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;

        private bool _slowestPaceAlertEnabled;
        private bool _fastestPaceAlertEnabled;

        private TimeSpan _slowestPaceAlertValue;
        private TimeSpan _fastestPaceAlertValue;

        public bool SlowestPaceAlertEnabled
        {
            get => _slowestPaceAlertEnabled;
            set
            {
                // The value is persisted at once, and PaceAlertEnabled, which reads from
                // PreferencesHelper, is raised only after the write so bindings see the new state.
                SetProperty(ref _slowestPaceAlertEnabled, value);
                PreferencesHelper.SlowestPaceAlertEnabled = value;
                RaisePropertyChanged(nameof(PaceAlertEnabled));
            }
        }

        public bool FastestPaceAlertEnabled
        {
            get => _fastestPaceAlertEnabled;
            set
            {
                // Same write-then-raise order as the slowest switch.
                SetProperty(ref _fastestPaceAlertEnabled, value);
                PreferencesHelper.FastestPaceAlertEnabled = value;
                RaisePropertyChanged(nameof(PaceAlertEnabled));
            }
        }

        /// <summary>
        /// Shown as a pace per unit; the stored form is a speed, converted in OnNavigatedTo.
        /// </summary>
        public TimeSpan SlowestPaceAlertValue
        {
            get => _slowestPaceAlertValue;
            set => SetProperty(ref _slowestPaceAlertValue, value);
        }

        public TimeSpan FastestPaceAlertValue
        {
            get => _fastestPaceAlertValue;
            set => SetProperty(ref _fastestPaceAlertValue, value);
        }

        /// <summary>
        /// Read live from PreferencesHelper rather than from the two fields, so it is re-raised by
        /// each switch setter.
        /// </summary>
        public bool PaceAlertEnabled => PreferencesHelper.PaceAlertEnabled;

        private float _paceCoefficient => PreferencesHelper.IsMetric ? 1.0f : 1.609f;

        public bool IsMetric => PreferencesHelper.IsMetric;

        public DelegateCommand NavigateToSlowestPaceSettingPageCommand { get; set; }
        public DelegateCommand NavigateToFastestPaceSettingPageCommand { get; set; }

        public DelegateCommand ToggleIsPaceAlertEnabledCommand { get; set; }
        public DelegateCommand ToggleIsSlowestPaceAlertEnabledCommand { get; set; }
        public DelegateCommand ToggleIsFastestPaceAlertEnabledCommand { get; set; }


        public PaceAlertPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;

            NavigateToSlowestPaceSettingPageCommand = new DelegateCommand(NavigateToSlowestPaceSettingPage);
            NavigateToFastestPaceSettingPageCommand = new DelegateCommand(NavigateToFastestPaceSettingPage);

            ToggleIsPaceAlertEnabledCommand = new DelegateCommand(ToggleIsPaceAlertEnabled);
            ToggleIsSlowestPaceAlertEnabledCommand = new DelegateCommand(ToggleIsSlowestPaceAlertEnabled);
            ToggleIsFastestPaceAlertEnabledCommand = new DelegateCommand(ToggleIsFastestPaceAlertEnabled);

            // Loading through the setters writes the same values back to PreferencesHelper and
            // raises their change events.
            this.SlowestPaceAlertEnabled = PreferencesHelper.SlowestPaceAlertEnabled;
            this.FastestPaceAlertEnabled = PreferencesHelper.FastestPaceAlertEnabled;
        }

        /// <summary>
        /// The slowest picker's range runs from the current fastest pace up to 15:00, so the
        /// slowest threshold can't be set faster than the fastest one.
        /// </summary>
        private async void NavigateToSlowestPaceSettingPage()
        {
            var navigationParam = new NavigationParameters
            {
                { "Title", TextResource.PaceAlertPage_LabelSlowestPace },
                { "Contents", TextResource.PaceSettingPage_LabelAlertMeSlowerThan },
                { "MinValue", FastestPaceAlertValue },
                {"MaxValue", new TimeSpan(0, 15, 00)},
                { "DefaultValue", SlowestPaceAlertValue },
                {  "AlertType", PaceAlertType.Slowest }
            };
            var result = await _navigationService.NavigateAsync("PaceSettingPage", navigationParam);

            if (!result.Success)
            {
            }
        }

        /// <summary>
        /// The fastest picker mirrors the slowest one: e.g. with a slowest pace of 7:30, the
        /// fastest can be chosen between 1:00 and 7:30.
        /// </summary>
        private async void NavigateToFastestPaceSettingPage()
        {
            var navigationParam = new NavigationParameters
            {
                { "Title", TextResource.PaceAlertPage_LabelFastestPace },
                { "Contents", TextResource.PaceSettingPage_LabelAlertMeFasterThan },
                { "MinValue", new TimeSpan(0, 1, 0)},
                {"MaxValue", SlowestPaceAlertValue },
                { "DefaultValue", FastestPaceAlertValue },
                {  "AlertType", PaceAlertType.Fastest }
            };
            var result = await _navigationService.NavigateAsync("PaceSettingPage", navigationParam);

            if (!result.Success)
            {
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Converts each stored speed to a pace per kilometre or per mile by the unit setting.
        /// Whenever a conversion gives null, the pace shows 9:59. This runs again on return from
        /// PaceSettingPage, after it has saved.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            SlowestPaceAlertValue = IsMetric ? new Speed(PreferencesHelper.SlowestPaceAlertValue).ToPaceKm() ?? new TimeSpan(0, 9, 59) : new Speed(PreferencesHelper.SlowestPaceAlertValue).ToPaceMi() ?? new TimeSpan(0, 9, 59);
            FastestPaceAlertValue = IsMetric ? new Speed(PreferencesHelper.FastestPaceAlertValue).ToPaceKm() ?? new TimeSpan(0, 9, 59) : new Speed(PreferencesHelper.FastestPaceAlertValue).ToPaceMi() ?? new TimeSpan(0, 9, 59);
        }

        #region TOGGLE EVENT HANDLING

        /// <summary>
        /// Sets both switches to the opposite of what PaceAlertEnabled currently reports.
        /// </summary>
        private void ToggleIsPaceAlertEnabled()
        {
            if (PaceAlertEnabled)
                SetAllPaceAlert(false);
            else
                SetAllPaceAlert(true);
        }

        private void SetAllPaceAlert(bool value)
        {
            // Chained assignment sets FastestPaceAlertEnabled first, then SlowestPaceAlertEnabled,
            // and each setter persists its own value.
            SlowestPaceAlertEnabled = FastestPaceAlertEnabled = value;
        }

        private void ToggleIsSlowestPaceAlertEnabled()
        {
            // The setter persists the flipped value and re-raises PaceAlertEnabled.
            SlowestPaceAlertEnabled = !SlowestPaceAlertEnabled;
        }

        private void ToggleIsFastestPaceAlertEnabled()
        {
            FastestPaceAlertEnabled = !FastestPaceAlertEnabled;
        }

        #endregion
    }
}
