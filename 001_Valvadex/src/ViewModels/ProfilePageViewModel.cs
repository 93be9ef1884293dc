/*
 * Collects the user's date of birth, sex, height and weight, shows height and weight in metric or
 * imperial units, saves the profile to the server and locally, then goes back. Height is held once
 * as a Distance in UserHeight, and the picker indexes and items are computed from it on each read,
 * so every setter funnels into UserHeight. Weight is held twice, as kilograms and pounds, and the
 * kilogram setter keeps the pound value in step. The unit picker writes the shared metric
 * preference and then IsMetric, which re-raises the height lists. OnNavigatedTo loads defaults and
 * then stored values, and DoneCommand runs the upload.
 */
using System;
using Valvadex.Support.Math;
using System.Collections.Generic;
using Valvadex.TextResources;
using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Support;
using Valvadex.Support.Extensions;
using Valvadex.Services.Preferences;
using Prism.Navigation;
using Prism.Services;
using Prism.Mvvm;
using Valvadex.Core.Models.Domains;
using System.Linq;
using Acr.UserDialogs;
using Valvadex.Services.Database;
using Realms;
using Prism.Commands;

namespace Valvadex.ViewModels
{
    public class ProfilePageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        public DelegateCommand DoneCommand { get; set; }

        private DateTime _dateOfBirth;
        private bool? _selectedSex;
        private int _selectedSexIndex;
        private string _selectedSexString;
        private int _selectedWeightKilogramIndex;
        private int _selectedWeightPoundIndex;
        private int _selectedUnitIndex;
        private int _userWeight;
        private int _userWeightPound;

        private bool _isMetric;

        private Distance _userHeight;

        /// <summary>
        /// Centimetres 90 to 240 as 151 entries, rebuilt as a new list on every read; entry i is
        /// (90 + i) cm, which IndexOfHeightMetric relies on.
        /// </summary>
        public List<Distance> MetricHeightPickerOptions =>
            Enumerable.Range(90, 151).ToList().ConvertAll<Distance>(
                input => { return Distance.FromMeter(input / 100d); });

        /// <summary>
        /// Inches 35 to 94 as 60 entries; entry i is (35 + i) inches, which IndexOfHeightImperial
        /// relies on.
        /// </summary>
        public List<Distance> ImperialHeightPickerOptions =>
            Enumerable.Range(0, 60).ToList().ConvertAll<Distance>(
                input => { return Distance.FromInches(35 + input); });

        public int UserWeight
        {
            get => _userWeight;
            set
            {
                SetProperty(ref _userWeight, value);
                // Pounds are derived and raised so both weight pickers agree, e.g. 70 kg becomes
                // 154.32, rounded to 154 lb.
                _userWeightPound = (int) Math.Round(_userWeight * 2.204623);
                RaisePropertyChanged(nameof(UserWeightPound));
            }
        }

        public int UserWeightPound
        {
            get => _userWeightPound;
            set
            {
                SetProperty(ref _userWeightPound, value);
                // Converts back to whole kilograms, e.g. 154 lb gives 69.85, rounded to 70 kg, so
                // the kilogram value sent to the server stays current.
                _userWeight = (int) Math.Round(_userWeightPound * 0.453592);
            }
        }

        public Distance UserHeight
        {
            get => _userHeight;
            set
            {
                // Both indexes are computed from UserHeight, so they are raised here for whichever
                // height picker is bound.
                SetProperty(ref _userHeight, value);
                RaisePropertyChanged(nameof(SelectedHeightMetricIndex));
                RaisePropertyChanged(nameof(SelectedHeightImperialIndex));
            }
        }

        public bool IsMetric
        {
            get => _isMetric;
            // The callback runs only when the value actually changes, and refreshes the option
            // list and selected index of the unit just chosen.
            set => SetProperty(ref _isMetric, value, () =>
            {
                RaisePropertyChanged(IsMetric ? nameof(MetricHeightPickerOptions) : nameof(ImperialHeightPickerOptions)); // items shown in the unit now chosen
                if (IsMetric)
                {
                    RaisePropertyChanged(nameof(SelectedHeightMetricIndex));
                }
                else
                {
                    RaisePropertyChanged(nameof(SelectedHeightImperialIndex));
                }
            });
        }

        public DateTime DateOfBirth
        {
            get => _dateOfBirth;
            set => SetProperty(ref _dateOfBirth, value);
        }

        public string SelectedSexString
        {
            get => _selectedSexString;
            set => SetProperty(ref _selectedSexString, value);
        }

        public bool? SelectedSex
        {
            get => _selectedSex;
            set => SetProperty(ref _selectedSex, value);
        }

        public int SelectedSexIndex
        {
            get => _selectedSexIndex;
            set
            {
                SetProperty(ref _selectedSexIndex, value);
                // Index -1 means no choice and clears SelectedSex; any value other than -1, 0 or 1
                // leaves the sex and its label as they were.
                switch (SelectedSexIndex)
                {
                    case -1:
                        SelectedSex = null;
                        SelectedSexString = " - ";
                        break;
                    case 0:
                        SelectedSex = true;
                        SelectedSexString = TextResource.ProfilePage_LabelMale;
                        break;
                    case 1:
                        SelectedSex = false;
                        SelectedSexString = TextResource.ProfilePage_LabelFemale;
                        break;
                }
            }
        }

        public int SelectedWeightKilogramIndex
        {
            get => _selectedWeightKilogramIndex;
            set => SetProperty(ref _selectedWeightKilogramIndex, value);
        }

        public int SelectedWeightPoundIndex
        {
            get => _selectedWeightPoundIndex;
            set => SetProperty(ref _selectedWeightPoundIndex, value);
        }

        public int SelectedUnitIndex
        {
            get => _selectedUnitIndex;
            set => SetProperty(ref _selectedUnitIndex, value);
        }

        public Distance SelectedHeightImperialItem
        {
            get
            {
                // The item is looked up through the clamped index, so it is the list entry nearest
                // to the stored height.
                var index = IndexOfHeightImperial(UserHeight);
                return index < 0 ? null : ImperialHeightPickerOptions[index];
            }
            set => UserHeight = value;
        }

        public Distance SelectedHeightMetricItem
        {
            get
            {
                var index = IndexOfHeightMetric(UserHeight);
                return index < 0 ? null : MetricHeightPickerOptions[index];
            }
            set => UserHeight = value;
        }

        public int SelectedHeightImperialIndex
        {
            get
            {
                var index = IndexOfHeightImperial(UserHeight);
                return index;
            }
            // A negative index clears the height; any other index must lie within the option list.
            set => UserHeight = value < 0 ? null : ImperialHeightPickerOptions[value];
        }

        public int SelectedHeightMetricIndex
        {
            get
            {
                var index = IndexOfHeightMetric(UserHeight);
                return index;
            }
            set => UserHeight = value < 0 ? null : MetricHeightPickerOptions[value];
        }

        public int IndexOfHeightMetric(Distance distance)
        {
            // Converts to whole centimetres minus 90 and clamps to the list, e.g. 1.70 m gives 170
            // - 90 = 80; a null height falls back to 89, giving -1, which clamps to 0.
            return Math.Min(Math.Max(0, (int) (Math.Round(distance?.ToCentimeter() ?? 89) - 90)),
                MetricHeightPickerOptions.Count - 1);
        }

        public int IndexOfHeightImperial(Distance distance)
        {
            // Converts to whole inches minus 35 and clamps at 0 below; a null height falls back to
            // 34, which clamps to 0.
            return Math.Min(Math.Max(0, (int) (Math.Round(distance?.ToInches() ?? 34) - 35)),
                MetricHeightPickerOptions.Count - 1);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            // Unit index 0 means metric and anything else imperial; the weight value for the
            // chosen unit is raised so its picker shows the current figure.
            if (args.PropertyName == nameof(SelectedUnitIndex))
            {
                switch (SelectedUnitIndex)
                {
                    case 0:
                        PreferencesHelper.IsMetric = true;
                        RaisePropertyChanged(nameof(UserWeight));
                        break;
                    case 1:
                    default:
                        PreferencesHelper.IsMetric = false;
                        RaisePropertyChanged(nameof(UserWeightPound));
                        break;
                }

                // IsMetric is copied from the preference after writing it, so its change callback
                // refreshes the height pickers.
                IsMetric = PreferencesHelper.IsMetric;
            }
        }

        public ProfilePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            DoneCommand = new DelegateCommand(NavigateToNext);

            // IsMetric is set first; because SelectedUnitIndex starts at 0, setting it to 0 raises
            // no change and the unit block in OnPropertyChanged does not run.
            IsMetric = PreferencesHelper.IsMetric;
            SelectedUnitIndex = PreferencesHelper.IsMetric ? 0 : 1;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Defaults are set first and then replaced below by whatever the stored user record
            // already holds.
            DateOfBirth = DateTime.Now;
            SelectedSexIndex = -1;
            UserHeight = new Distance(Math.Round(User.DEFAULT_HEIGHT, 2));

            if (IsMetric)
            {
                UserWeight = (int) User.DEFAULT_WEIGHT;
            }
            else
            {
                // Only one weight setter is used per unit; the pound setter does not raise a
                // change for UserWeight.
                UserWeightPound = (int) Math.Round(User.DEFAULT_WEIGHT * 2.204623);
            }

            using (var realm = Realm.GetInstance())
            {
                var user = realm.GetOrMakeUser();

                if (user.DateOfBirth != null)
                {
                    // The stored date uses the same yyyyMMdd text that NavigateToNext writes.
                    DateOfBirth = DateTime.ParseExact(user.DateOfBirth, "yyyyMMdd", null);
                }

                if (user.Gender.HasValue)
                {
                    SelectedSexIndex = user.Gender.Value ? 0 : 1;
                }

                if (user.Weight.HasValue)
                {
                    // The stored weight is taken as kilograms; this setter also refreshes the
                    // pound value.
                    UserWeight = (int) user.Weight.Value;
                }

                if (user.Height.HasValue)
                {
                    UserHeight = new Distance(Math.Round(user.Height.Value, 2));
                }
            }
        }

        private async void NavigateToNext()
        {
            using (var http = new HttpManager())
            using (var realm = Realm.GetInstance())
            {
                // The network check runs before the loading overlay appears, so an offline tap
                // shows only the alert.
                if (!http.IsOnNetwork())
                {
                    _pageDialogService.ShowNetworkOffAlert();
                    return;
                }

                using (UserDialogs.Instance.Loading())
                {
                    try
                    {
                        var user = realm.GetOrMakeUser();

                        var age = 0;

                        // A date of birth after today leaves the age at 0.
                        if (DateOfBirth <= new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day))
                        {
                            var dobString = _dateOfBirth.ToString("yyyyMMdd");
                            var now = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
                            var dob = Convert.ToInt32(dobString);

                            // Subtracting yyyyMMdd integers and dividing by 10000 counts completed
                            // years, e.g. one day short of the 34th birthday the difference is
                            // 339999, which gives 33.
                            age = (now - dob) / 10000;
                        }

                        // Weight is always sent in kilograms; an imperial entry is converted from
                        // pounds here.
                        var beanUser = await http.UpdateUser(new BeanUserUpdate
                        {
                            UUID = user.UUID,
                            Age = age,
                            DateOfBirth = DateOfBirth.ToString("yyyyMMdd"),
                            Height = float.Parse(UserHeight.ToString()),
                            Weight = IsMetric ? UserWeight : (float)Math.Round(UserWeightPound * 0.453592f),
                            Gender = SelectedSex
                        });


                        // The server's returned record, not the local input, is stored before
                        // leaving the page.
                        realm.SaveUser(beanUser.ToUser());

                        var result = await _navigationService.GoBackAsync();

                        if (!result.Success)
                        {
                        }
                    }
                    catch (ApiException e)
                    {
                        OnApiException(e);
                    }
                    catch (Exception e)
                    {
                        OnException(e);
                    }
                }
            }
        }

        private void OnApiException(ApiException e)
        {
            // Only a system error reaches the user, as an alert with the server message.
            if (e.ErrorCode == ErrorCode.NullUserOrPassword)
            {
            }

            if (e.ErrorCode == ErrorCode.Undefined)
            {
            }

            if (e.ErrorCode == ErrorCode.SystemError)
            {
                _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }
        }

        private void OnException(Exception e)
        {
            // HTTP request failures are shown as the network-off alert; any other exception is
            // dropped without a message.
            if (e is System.Net.Http.HttpRequestException)
            {
                _pageDialogService.ShowNetworkOffAlert();
            }
        }
    }
}
