/*
 * Lets the user choose how often a running milestone fires: every half or every whole distance
 * unit. The choice is stored in PreferencesHelper.MilestoneValue, which encodes both the step and
 * the unit system: 0 and 1 are the metric half and whole steps, and 2 and 3 are the imperial ones.
 * The picker index is only ever 0 or 1. The constructor turns the stored value into an index, the
 * SelectedAllIndex setter turns an index back into a stored value and a FrequencyValue label, and
 * OnNavigatingTo refreshes that label. CloseCommand pops the page.
 */
using Acr.UserDialogs;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using Valvadex.UIComponentsViewModels;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;

namespace Valvadex.ViewModels.RunTabOptions
{
    public class MilestoneSettingPageViewModel : BindableBase, INavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;
        private int _selectedAllIndex;
        private string _frequencyValue;

        /// <summary>
        /// Built anew on every read, so the km or mi suffix follows IsMetric at the moment of
        /// binding; index 0 is the half step and index 1 the whole step.
        /// </summary>
        public PickerItem<int>[] AllItems => new PickerItem<int>[]
        {
            new PickerItem<int>() { Value = 0, DisplayName = $"/0.5{ (PreferencesHelper.IsMetric? "km" : "mi") }", PickerDisplayName = $"/0.5{ (PreferencesHelper.IsMetric? "km" : "mi") }" },
            new PickerItem<int>() { Value = 1, DisplayName = $"/1{ (PreferencesHelper.IsMetric? "km" : "mi") }", PickerDisplayName = $"/1{ (PreferencesHelper.IsMetric? "km" : "mi") }" }
        };

        public DelegateCommand CloseCommand { get; set; }

        public int SelectedAllIndex
        {
            get => _selectedAllIndex;
            set
            {
                // A negative index, as a picker reports with no selection, is kept but never
                // written to the preference. Example: imperial with index 1 stores 2 + 1 = 3 and
                // shows "1mi".
                if (_selectedAllIndex != value)
                {
                    SetProperty(ref _selectedAllIndex, value);
                    if (value >= 0)
                    {
                        PreferencesHelper.MilestoneValue = PreferencesHelper.IsMetric ? value : 2 + value;
                        if (PreferencesHelper.MilestoneValue == 0 || PreferencesHelper.MilestoneValue == 2)
                        {
                            FrequencyValue = $"0.5{ (PreferencesHelper.IsMetric ? "km" : "mi") }";
                        }
                        if (PreferencesHelper.MilestoneValue == 1 || PreferencesHelper.MilestoneValue == 3)
                        {
                            FrequencyValue = $"1{ (PreferencesHelper.IsMetric ? "km" : "mi") }";
                        }
                    }
                }
            }
        }

        public string FrequencyValue
        {
            get => _frequencyValue;
            set => SetProperty(ref _frequencyValue, value);
        }

        /// <summary>
        /// Drops repeat taps on Close while GoBackAsync is still pending.
        /// </summary>
        private bool _isOnNavigating = false;
        public MilestoneSettingPageViewModel(INavigationService navigationService, IUserDialogs userDialog)
        {
            _navigationService = navigationService;
            _userDialog = userDialog;

            CloseCommand = new DelegateCommand(NavigateToGoBack);

            // Each assignment below goes through the setter, so it writes the preference back.
            // Metric with a stored 3: index 3 stores 3, then index 1 stores 1, which turns an
            // imperial value into its metric match. Imperial with a stored 0: index -2 writes
            // nothing, then index 0 stores 2. A computed index equal to the current 0 changes
            // nothing at all.
            if (PreferencesHelper.IsMetric)
            {
                SelectedAllIndex = PreferencesHelper.MilestoneValue;
                if (PreferencesHelper.MilestoneValue > 1)
                {
                    SelectedAllIndex = (PreferencesHelper.MilestoneValue) - 2;
                }
            }
            if (!PreferencesHelper.IsMetric)
            {
                SelectedAllIndex = (PreferencesHelper.MilestoneValue) - 2;
                if (PreferencesHelper.MilestoneValue < 2)
                {
                    SelectedAllIndex = PreferencesHelper.MilestoneValue;
                }
            }

        }

        private async void NavigateToGoBack()
        {
            if (_isOnNavigating)
            {
                return;
            }

            _isOnNavigating = true;
            var result = await _navigationService.GoBackAsync(null, true);
            if (!result.Success)
            {
                
            }
            _isOnNavigating = false;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Sets the label straight from the stored value, because the constructor leaves it unset
        /// when the index stays at 0.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
        {
            if (PreferencesHelper.MilestoneValue == 0 || PreferencesHelper.MilestoneValue == 2)
            {
                FrequencyValue = $"0.5{ (PreferencesHelper.IsMetric? "km" : "mi") }";
            }
            if (PreferencesHelper.MilestoneValue == 1 || PreferencesHelper.MilestoneValue == 3)
            {
                FrequencyValue = $"1{ (PreferencesHelper.IsMetric? "km" : "mi") }";
            }
        }
    }
}
