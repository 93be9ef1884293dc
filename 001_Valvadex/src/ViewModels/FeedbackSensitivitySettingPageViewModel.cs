/*
 * Backs the coaching alert settings page. For cadence, head angle, vertical oscillation, step
 * width, shock and symmetry it offers an on/off toggle and a sensitivity picker, plus a pace alert
 * with fastest and slowest bounds. PreferencesHelper holds the real state: toggle setters and
 * command handlers write through to it, picker setters save the AlertPickerConfig at the chosen
 * index, and OnNavigatedTo copies the saved values back each time the page is shown.
 * AllCoachingSwitch and the pace values are read from preferences on demand, so code that changes
 * them raises change notifications for the view to re-read.
 */
using System;
using Valvadex.Services.Alert.Configs;
using Valvadex.Services.Preferences;
using Valvadex.Support.Math;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Realms;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class FeedbackSensitivitySettingPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Guards ClosePage against a second tap while the back navigation is still running.
        /// </summary>
        private bool _isOnNavigating = false;

        /// <summary>
        /// Indexes into the matching Items arrays; they start at 0 and are loaded from the saved
        /// configs in OnNavigatedTo.
        /// </summary>
        private int _selectedHeadAngleIndex;
        private int _selectedVerticalOscillationIndex;
        private int _selectedStepWidthIndex;
        private int _selectedShockIndex;
        private int _selectedSymmetryIndex;
        private int _selectedCadenceIndex;

        /// <summary>
        /// Read from preferences on every access and never stored here; each toggle setter raises a
        /// change for it so the master switch in the view re-reads the value.
        /// </summary>
        public bool AllCoachingSwitch => PreferencesHelper.VoiceFeedbackEnabled;

        /// <summary>
        /// Backing flags for the per-metric toggles; pace is the exception, since its getter reads
        /// preferences rather than _paceAlertEnabled.
        /// </summary>
        private bool _paceAlertEnabled;
        private bool _cadenceAlertEnabled;
        private bool _headAngleAlertEnabled;
        private bool _stepWidthAlertEnabled;
        private bool _shockAlertEnabled;
        private bool _verticalOscillationAlertEnabled;
        private bool _symmetryAlertEnabled;

        /// <summary>
        /// Builds the pace range label from the stored fastest and slowest speeds, converted to
        /// pace per mile or per kilometre according to IsMetric; a null pace becomes a zero
        /// TimeSpan, shown as 0'00''. The format prints minutes and zero-padded seconds, e.g. 4:45
        /// and 6:00 give "4'45''~6'00''". With pace alerts off the full range shows; with the
        /// slowest bound off it shows "4'45''~", and with only the fastest off it shows "~6'00''".
        /// </summary>
        public string CurrentPaceString
        {
            get
            {
                TimeSpan paceSlow = !IsMetric ? new Speed(PreferencesHelper.SlowestPaceAlertValue).ToPaceMi() ?? new TimeSpan() :
                new Speed(PreferencesHelper.SlowestPaceAlertValue).ToPaceKm() ?? new TimeSpan();

                TimeSpan paceFast = !IsMetric ? new Speed(PreferencesHelper.FastestPaceAlertValue).ToPaceMi() ?? new TimeSpan() :
               new Speed(PreferencesHelper.FastestPaceAlertValue).ToPaceKm() ?? new TimeSpan();

                if (!PreferencesHelper.PaceAlertEnabled)
                {
                    return paceFast.ToString("m\\'ss\\'\\'") + "~" + paceSlow.ToString("m\\'ss\\'\\'");
                }

                if (!PreferencesHelper.SlowestPaceAlertEnabled)
                {
                    return paceFast.ToString("m\\'ss\\'\\'") + "~";
                }

                if (!PreferencesHelper.FastestPaceAlertEnabled)
                {
                    return "~" + paceSlow.ToString("m\\'ss\\'\\'");
                }

                return paceFast.ToString("m\\'ss\\'\\'") + "~" + paceSlow.ToString("m\\'ss\\'\\'");
            }
        }

        public bool IsMetric => PreferencesHelper.IsMetric;
        /// <summary>
        /// Each getter builds a new array from its factory on every read. A config's Index must
        /// equal its position here, since OnNavigatedTo selects by Index and the setters save by
        /// position.
        /// </summary>
        public AlertPickerConfig[] HeadAngleItems => AlertPickerConfig.MakeHeadAngleConfigs();
        public AlertPickerConfig[] VerticalOscillationItems => AlertPickerConfig.MakeVerticalOscillationConfigs();
        public AlertPickerConfig[] StepWidthItems => AlertPickerConfig.MakeStepWidthConfigs();
        public AlertPickerConfig[] ShockItems => AlertPickerConfig.MakeShockConfigs();
        public AlertPickerConfig[] SymmetryItems => AlertPickerConfig.MakeSymmetryConfigs();
        public AlertPickerConfig[] CadenceItems => AlertPickerConfig.MakeCadenceConfigs();

        /// <summary>
        /// The getter reads PreferencesHelper.PaceAlertEnabled, while the setter writes the slowest
        /// and fastest bound flags and then raises changes so the view re-reads both switches.
        /// </summary>
        public bool PaceAlertEnabled
        {
            get => PreferencesHelper.PaceAlertEnabled;
            set
            {
                SetProperty(ref _paceAlertEnabled, value);

                bool isEnabled = value;
                PreferencesHelper.SlowestPaceAlertEnabled = isEnabled;
                PreferencesHelper.FastestPaceAlertEnabled = isEnabled;

                RaisePropertyChanged(nameof(PaceAlertEnabled));
                RaisePropertyChanged(nameof(AllCoachingSwitch));
            }
        }

        /// <summary>
        /// Each toggle setter saves to preferences even when the value is unchanged, and raises
        /// AllCoachingSwitch so the master switch refreshes.
        /// </summary>
        public bool CadenceAlertEnabled
        {
            get => _cadenceAlertEnabled;
            set
            {
                SetProperty(ref _cadenceAlertEnabled, value);

                PreferencesHelper.CadenceAlertEnabled = value;
                RaisePropertyChanged(nameof(AllCoachingSwitch));
            }
        }

        public bool HeadAngleAlertEnabled
        {
            get => _headAngleAlertEnabled;
            set
            {
                SetProperty(ref _headAngleAlertEnabled, value);

                PreferencesHelper.HeadAngleAlertEnabled = value;
                RaisePropertyChanged(nameof(AllCoachingSwitch));
            }
        }

        public bool VerticalOscillationAlertEnabled
        {
            get => _verticalOscillationAlertEnabled;
            set
            {
                SetProperty(ref _verticalOscillationAlertEnabled, value);

                PreferencesHelper.VerticalOscillationAlertEnabled = value;
                RaisePropertyChanged(nameof(AllCoachingSwitch));
            }
        }

        public bool StepWidthAlertEnabled
        {
            get => _stepWidthAlertEnabled;
            set
            {
                SetProperty(ref _stepWidthAlertEnabled, value);

                PreferencesHelper.StepWidthAlertEnabled = value;
                RaisePropertyChanged(nameof(AllCoachingSwitch));
            }
        }

        public bool ShockAlertEnabled
        {
            get => _shockAlertEnabled;
            set
            {
                SetProperty(ref _shockAlertEnabled, value);

                PreferencesHelper.ShockAlertEnabled = value;
                RaisePropertyChanged(nameof(AllCoachingSwitch));
            }
        }

        public bool SymmetryAlertEnabled
        {
            get => _symmetryAlertEnabled;
            set
            {
                SetProperty(ref _symmetryAlertEnabled, value);

                PreferencesHelper.SymmetryAlertEnabled = value;
                RaisePropertyChanged(nameof(AllCoachingSwitch));
            }
        }

        public int SelectedHeadAngleIndex
        {
            get => _selectedHeadAngleIndex;
            set
            {
                // The equality check means re-selecting the same index neither saves nor runs
                // OnPickerSelected. An index outside the array, such as -1 from a picker with
                // nothing selected, is kept in the field but not saved, so the stored config stays
                // as it was.
                if (_selectedHeadAngleIndex != value)
                {
                    SetProperty(ref _selectedHeadAngleIndex, value, OnPickerSelected);

                    if (value >= 0 && value < HeadAngleItems.Length)
                        PreferencesHelper.HeadAngleConfig = HeadAngleItems[value];
                }
            }
        }
        public int SelectedVerticalOscillationIndex
        {
            get => _selectedVerticalOscillationIndex;
            set
            {
                if (_selectedVerticalOscillationIndex != value)
                {
                    SetProperty(ref _selectedVerticalOscillationIndex, value, OnPickerSelected);

                    if (value >= 0 && value < VerticalOscillationItems.Length)
                        PreferencesHelper.VerticalOscillationConfig = VerticalOscillationItems[value];
                }
            }
        }
        public int SelectedStepWidthIndex
        {
            get => _selectedStepWidthIndex;
            set
            {
                if (_selectedStepWidthIndex != value)
                {
                    SetProperty(ref _selectedStepWidthIndex, value, OnPickerSelected);

                    if (value >= 0 && value < StepWidthItems.Length)
                        PreferencesHelper.StepWidthConfig = StepWidthItems[value];
                }
            }
        }
        public int SelectedShockIndex
        {
            get => _selectedShockIndex;
            set
            {
                if (_selectedShockIndex != value)
                {
                    SetProperty(ref _selectedShockIndex, value, OnPickerSelected);

                    if (value >= 0 && value < ShockItems.Length)
                        PreferencesHelper.ShockConfig = ShockItems[value];
                }
            }
        }
        public int SelectedSymmetryIndex
        {
            get => _selectedSymmetryIndex;
            set
            {
                if (_selectedSymmetryIndex != value)
                {
                    SetProperty(ref _selectedSymmetryIndex, value, OnPickerSelected);

                    if (value >= 0 && value < SymmetryItems.Length)
                        PreferencesHelper.SymmetryConfig = SymmetryItems[value];
                }
            }
        }
        public int SelectedCadenceIndex
        {
            get => _selectedCadenceIndex;
            set
            {
                if (_selectedCadenceIndex != value)
                {
                    SetProperty(ref _selectedCadenceIndex, value, OnPickerSelected);

                    if (value >= 0 && value < CadenceItems.Length)
                        PreferencesHelper.CadenceConfig = CadenceItems[value];
                }
            }
        }

        /// <summary>
        /// Bound from the view; each is assigned once in the constructor.
        /// </summary>
        public DelegateCommand ClosePageCommand { get; set; }
        public DelegateCommand CadanceSwitchCommand { get; set; }
        public DelegateCommand HeadAngleSwitchCommand { get; set; }
        public DelegateCommand VerticalOscilliationSwitchCommand { get; set; }
        public DelegateCommand StepWidthSwitchCommand { get; set; }
        public DelegateCommand ShockSwitchCommand { get; set; }
        public DelegateCommand SymmetrySwitchCommand { get; set; }
        public DelegateCommand AllCoachingSwitchCommand { get; set; }
        public DelegateCommand NavigateToPaceAlertPageCommand { get; set; }
        public DelegateCommand PaceSwitchCommand { get; set; }

        /// <summary>
        /// Only wires up the commands; nothing is read from preferences until OnNavigatedTo.
        /// </summary>
        public FeedbackSensitivitySettingPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            ClosePageCommand = new DelegateCommand(ClosePage);
            CadanceSwitchCommand = new DelegateCommand(CadenceControl);
            HeadAngleSwitchCommand = new DelegateCommand(HeadAngleControl);
            VerticalOscilliationSwitchCommand = new DelegateCommand(VOControl);
            ShockSwitchCommand = new DelegateCommand(ShockControl);
            StepWidthSwitchCommand = new DelegateCommand(StepWidthControl);
            SymmetrySwitchCommand = new DelegateCommand(SymmetryControl);
            AllCoachingSwitchCommand = new DelegateCommand(AllCoachingControl);
            NavigateToPaceAlertPageCommand = new DelegateCommand(NavigateToPaceAlertPage);
            PaceSwitchCommand = new DelegateCommand(PaceControl);
        }

        /// <summary>
        /// Flips both pace bounds together based on the PaceAlertEnabled preference, then also
        /// raises CurrentPaceString, since the label's form depends on those bound flags.
        /// </summary>
        private void PaceControl()
        {
            if (PaceAlertEnabled)
            {
                bool paceAlertEnabled = false;
                PreferencesHelper.FastestPaceAlertEnabled = paceAlertEnabled;
                PreferencesHelper.SlowestPaceAlertEnabled = paceAlertEnabled;
            }
            else
            {
                bool paceAlertEnabled = true;
                PreferencesHelper.FastestPaceAlertEnabled = paceAlertEnabled;
                PreferencesHelper.SlowestPaceAlertEnabled = paceAlertEnabled;
            }

            RaisePropertyChanged(nameof(PaceAlertEnabled));
            RaisePropertyChanged(nameof(AllCoachingSwitch));
            RaisePropertyChanged(nameof(CurrentPaceString));
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {

        }

        /// <summary>
        /// Picker indexes are restored first, then the toggles; assigning through the public
        /// setters writes each toggle back to preferences unchanged. Pace state has no field to
        /// load, so raising its properties makes the view read it from preferences.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            SelectedHeadAngleIndex = PreferencesHelper.HeadAngleConfig.Index;
            SelectedVerticalOscillationIndex = PreferencesHelper.VerticalOscillationConfig.Index;
            SelectedStepWidthIndex = PreferencesHelper.StepWidthConfig.Index;
            SelectedShockIndex = PreferencesHelper.ShockConfig.Index;
            SelectedSymmetryIndex = PreferencesHelper.SymmetryConfig.Index;
            SelectedCadenceIndex = PreferencesHelper.CadenceConfig.Index;

            CadenceAlertEnabled = PreferencesHelper.CadenceAlertEnabled;
            HeadAngleAlertEnabled = PreferencesHelper.HeadAngleAlertEnabled;
            VerticalOscillationAlertEnabled = PreferencesHelper.VerticalOscillationAlertEnabled;
            ShockAlertEnabled = PreferencesHelper.ShockAlertEnabled;
            SymmetryAlertEnabled = PreferencesHelper.SymmetryAlertEnabled;
            StepWidthAlertEnabled = PreferencesHelper.StepWidthAlertEnabled;

            RaisePropertyChanged(nameof(AllCoachingSwitch));
            RaisePropertyChanged(nameof(CurrentPaceString));
            RaisePropertyChanged(nameof(PaceAlertEnabled));
        }

        /// <summary>
        /// Pops the modal page; the flag is cleared only after the await, so taps during the
        /// animation are ignored.
        /// </summary>
        private async void ClosePage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.GoBackAsync(useModalNavigation: true, animated: true);
            if (!result.Success)
            {
            }

            _isOnNavigating = false;
        }

        private void OnPickerSelected()
        {
        }

        /// <summary>
        /// Each toggle command assigns the inverse of the current value through its setter, which
        /// saves it to preferences.
        /// </summary>
        private void SymmetryControl()
        {
            SymmetryAlertEnabled = !SymmetryAlertEnabled;
        }

        private void StepWidthControl()
        {
            StepWidthAlertEnabled = !StepWidthAlertEnabled;
        }

        private void VOControl()
        {
            VerticalOscillationAlertEnabled = !VerticalOscillationAlertEnabled;
        }

        private void HeadAngleControl()
        {
            HeadAngleAlertEnabled = !HeadAngleAlertEnabled;
        }

        private void ShockControl()
        {
            ShockAlertEnabled = !ShockAlertEnabled;
        }

        private void CadenceControl()
        {
            CadenceAlertEnabled = !CadenceAlertEnabled;
        }

        /// <summary>
        /// Turns every alert off when the master switch reads on, and otherwise turns every alert
        /// on.
        /// </summary>
        private void AllCoachingControl()
        {
            if (AllCoachingSwitch)
            {
                SetAllCoachingAlert(false);
            }
            else SetAllCoachingAlert(true);
        }

        private void SetAllCoachingAlert(bool value)
        {
            // C# chained assignment passes the same value to every setter, starting with
            // SymmetryAlertEnabled and ending with PaceAlertEnabled, so each one saves to
            // preferences and raises AllCoachingSwitch.
            PaceAlertEnabled = CadenceAlertEnabled = HeadAngleAlertEnabled = VerticalOscillationAlertEnabled =
            StepWidthAlertEnabled = ShockAlertEnabled = SymmetryAlertEnabled = value;
        }

        /// <summary>
        /// Pushes the pace alert page by its type name onto the current navigation stack.
        /// </summary>
        private async void NavigateToPaceAlertPage()
        {
            var result = await _navigationService.NavigateAsync(nameof(Views.RunTabOptions.PaceAlertPage));
            if (!result.Success)
            {
            }
        }
    }
}
