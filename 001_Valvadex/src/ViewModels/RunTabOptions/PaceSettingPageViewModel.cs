/*
 * Holds the state of a pace picker opened from the pace-alert screen. OnNavigatedTo copies the
 * title, text, allowed range, starting value and alert type from the navigation parameters. When
 * the page is left, OnNavigatedFrom turns the chosen Pace into a speed over one kilometre or one
 * mile and stores it as the fastest or slowest alert value.
 */
using System;

using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.Support.Math;
using Valvadex.TextResources;
using Valvadex.Services.Preferences;

namespace Valvadex.ViewModels.RunTabOptions
{
    public class PaceSettingPageViewModel : BindableBase, INavigatedAware
    {
        private TimeSpan _pace;

        private TimeSpan _defaultValue;

        private string _title;
        private string _contents;

        private TimeSpan _minValue, _maxValue;

        /// <summary>
        /// Decides which stored value OnNavigatedFrom writes; it is set only from the AlertType
        /// parameter.
        /// </summary>
        private PaceAlertType _alertType;


        private float _milesCoefficient => IsMetric ? 1.0f : 1.609f; 


        public TimeSpan Pace
        {
            get => _pace;
            set => SetProperty(ref _pace, value);
        }

        public TimeSpan DefaultValue
        {
            get => _defaultValue;
            set => SetProperty(ref _defaultValue, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Contents
        {
            get => _contents;
            set => SetProperty(ref _contents, value);
        }

        public TimeSpan MaxValue
        {
            get => _maxValue;
            set => SetProperty(ref _maxValue, value);
        }

        public TimeSpan MinValue
        {
            get => _minValue;
            set => SetProperty(ref _minValue, value);
        }

        /// <summary>
        /// The unit suffix matches the distance OnNavigatedFrom uses: kilometre when metric, mile
        /// otherwise.
        /// </summary>
        public string UnitString => IsMetric ? "/" + TextResource.Common_UnitKilometer : "/" + TextResource.Common_UnitMile;


        public bool IsMetric => PreferencesHelper.IsMetric;

        public PaceSettingPageViewModel()
        {

        }

        /// <summary>
        /// Saving happens on departure, so leaving the page, back navigation included, is what
        /// stores the picked value. Pace is taken over 1000 m when metric or 1609 m otherwise, and
        /// the resulting speed is stored through ToMps.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            switch (_alertType)
            {
                case PaceAlertType.Fastest:
                    // Only the preference named by the alert type is replaced; the other threshold
                    // is left as it was.
                    PreferencesHelper.FastestPaceAlertValue = new Speed(IsMetric ? new Distance(1000) : new Distance(1609), Pace).ToMps();
                    break;
                case PaceAlertType.Slowest:
                    PreferencesHelper.SlowestPaceAlertValue = new Speed(IsMetric ? new Distance(1000) : new Distance(1609), Pace).ToMps();
                    break;
            }
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Each parameter is read only when present; a missing one leaves the earlier value in
            // place.
            if (parameters["Title"] != null)
            {
                Title = (string)parameters["Title"];
            }

            if (parameters["Contents"] != null)
            {
                Contents = (string)parameters["Contents"];
            }

            // MinValue and MaxValue come from the caller, which derives one bound from the other
            // threshold so the two alerts cannot cross.
            if (parameters["MinValue"] != null)
            {
                MinValue = (TimeSpan)parameters["MinValue"];
            }

            if (parameters["MaxValue"] != null)
            {
                MaxValue = (TimeSpan)parameters["MaxValue"];
            }

            if (parameters["DefaultValue"] != null)
            {
                DefaultValue = (TimeSpan)parameters["DefaultValue"];
            }

            // Without this parameter, _alertType keeps its current value.
            if (parameters["AlertType"] != null)
            {
                _alertType = (PaceAlertType)parameters["AlertType"];
            }
        }
    }
}
