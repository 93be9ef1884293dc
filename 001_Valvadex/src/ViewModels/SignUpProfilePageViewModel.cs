/*
 * Collects a new user's profile during sign-up: sex, date of birth, height and weight, in metric
 * or imperial units. Height is stored once as a Distance in UserHeight, and the picker indexes and
 * items for both unit systems are computed from it. Weight is kept in both kilograms and pounds,
 * and each setter converts to the other field. Changing SelectedUnitIndex writes the unit
 * preference, raises the weight property for that unit and then updates IsMetric, which refreshes
 * the height picker. SaveProfile sends the profile to the server, stores the returned user in the
 * local Realm and resets navigation to the run tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Valvadex.Support.Math;
using Valvadex.TextResources;
using BranoLia;
using BranoLia.Bean.Request;
using BranoLia.Support;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;

namespace Valvadex.ViewModels
{
    public class SignUpProfilePageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;

        /// <summary>
        /// Builds 151 heights from 90 cm to 240 cm in 1 cm steps, so item i is (90 + i) cm; 175 cm
        /// is at index 85. The list is rebuilt on every read.
        /// </summary>
        public List<Distance> MetricHeightPickerOptions => Enumerable.Range(90, 151)
            .ToList().ConvertAll(input => Distance.FromMeter(input / 100.0));

        /// <summary>
        /// Builds 60 heights from 35 to 94 whole inches, so item i is (35 + i) inches; 70 inches is
        /// at index 35. The list is rebuilt on every read.
        /// </summary>
        public List<Distance> ImperialHeightPickerOptions => Enumerable.Range(0, 60)
            .ToList().ConvertAll(input => Distance.FromInches(35 + input));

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
        /// Weight in whole kilograms, the value sent to the server when the metric unit is chosen.
        /// </summary>
        public int UserWeight
        {
            get => _userWeight;
            set
            {
                SetProperty(ref _userWeight, value);
                // The pound field is written directly, with no change notification, for example 70
                // kg gives Round(154.32) = 154 lb. The view reads it when a unit change raises
                // UserWeightPound.
                _userWeightPound = (int) Math.Round(_userWeight * 2.204623);
            }
        }

        public int UserWeightPound
        {
            get => _userWeightPound;
            set
            {
                SetProperty(ref _userWeightPound, value);
                // The reverse conversion, for example 154 lb gives Round(69.85) = 70 kg, so a
                // round trip can drift by one unit.
                _userWeight = (int) Math.Round(_userWeightPound * 0.453592);
            }
        }

        public Distance UserHeight
        {
            get => _userHeight;
            set
            {
                SetProperty(ref _userHeight, value);
                // Both picker indexes are derived from UserHeight, so they are raised here to keep
                // the metric and imperial pickers in step.
                RaisePropertyChanged(nameof(SelectedHeightMetricIndex));
                RaisePropertyChanged(nameof(SelectedHeightImperialIndex));
            }
        }

        public bool IsMetric
        {
            get => _isMetric;
            // Prism runs this callback only when the value actually changes. It re-announces the
            // option list and selected index for the unit now in use.
            set => SetProperty(ref _isMetric, value, delegate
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
                // Index -1 clears the sex and shows the placeholder label, 0 maps to true (male)
                // and 1 to false (female). Any other index changes the stored index but leaves
                // SelectedSex and its label as they were.
                switch (SelectedSexIndex)
                {
                    case -1:
                        SelectedSex = null;
                        SelectedSexString = TextResource.ProfilePage_LabelGender;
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

        public int SelectedHeightImperialIndex
        {
            get
            {
                var index = IndexOfHeightImperial(UserHeight);
                return index;
            }
            // A negative index clears the height. Any other index must be within the imperial
            // list, or the list indexer throws.
            set => UserHeight = value < 0 ? null : ImperialHeightPickerOptions[value];
        }

        public int SelectedHeightMetricIndex
        {
            get
            {
                var index = IndexOfHeightMetric(UserHeight);
                return index;
            }
            // A negative index clears the height. Any other index must be within the 151-item
            // metric list.
            set => UserHeight = value < 0 ? null : MetricHeightPickerOptions[value];
        }

        public Distance SelectedHeightImperialItem
        {
            get
            {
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

        /// <summary>
        /// Rounds the height to whole centimetres and subtracts 90, then clamps the result to
        /// 0..150. For example 175.4 cm gives 175 - 90 = 85, 300 cm clamps to 150, and a null
        /// height uses 89, which clamps to 0.
        /// </summary>
        public int IndexOfHeightMetric(Distance distance) =>
            Math.Min(
                Math.Max(0, (int) (Math.Round(distance?.ToCentimeter() ?? 89.0) - 90.0)),
                MetricHeightPickerOptions.Count - 1);

        /// <summary>
        /// Rounds the height to whole inches and subtracts 35, then clamps the result to 0..59. For
        /// example 70.6 in gives 71 - 35 = 36, and a null height uses 34, which clamps to 0.
        /// </summary>
        public int IndexOfHeightImperial(Distance distance) =>
            Math.Min(
                Math.Max(0, (int) (Math.Round(distance?.ToInches() ?? 34.0) - 35.0)),
                ImperialHeightPickerOptions.Count - 1);

        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            // Only a change of the unit index is handled here. Index 0 means metric and any other
            // value means imperial. The preference is written first, and then the weight in the
            // chosen unit is raised so the view reads the converted value.
            if (args.PropertyName == nameof(SelectedUnitIndex))
            {
                switch (SelectedUnitIndex)
                {
                    case 0:
                        PreferencesHelper.IsMetric = true;
                        RaisePropertyChanged(nameof(UserWeight));
                        break;
                    default:
                        PreferencesHelper.IsMetric = false;
                        RaisePropertyChanged(nameof(UserWeightPound));
                        break;
                }

                // Copies the stored preference into IsMetric, whose change callback switches the
                // height picker's list and index.
                IsMetric = PreferencesHelper.IsMetric;
            }
        }

        #region ------------- Command -------------

        public DelegateCommand LaterCommand { get; set; }
        public DelegateCommand DoneCommand { get; set; }

        #endregion

        public SignUpProfilePageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            LaterCommand = new DelegateCommand(Later);
            DoneCommand = new DelegateCommand(SaveProfile);

            IsLoading = false;
            // IsMetric is set before SelectedUnitIndex so both start from the stored preference.
            // Setting the index then writes the same preference value back.
            IsMetric = PreferencesHelper.IsMetric;
            SelectedUnitIndex = PreferencesHelper.IsMetric ? 0 : 1;

            DateOfBirth = DateTime.Now;
            // -1 starts with no sex chosen and shows the placeholder label.
            SelectedSexIndex = -1;
            if (IsMetric)
            {
                // The default weight is set through the property for the current unit, so the
                // other unit's field is converted from it.
                UserWeight = (int) Valvadex.Core.Models.Domains.User.DEFAULT_WEIGHT;
            }
            else
            {
                UserWeightPound =
                    (int) Math.Round(Valvadex.Core.Models.Domains.User.DEFAULT_WEIGHT * 2.204623);
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Each time the page is shown, the height is reset to the user model's default,
            // rounded to two decimals. This also raises both picker indexes.
            UserHeight = new Distance(Math.Round((double) Valvadex.Core.Models.Domains.User.DEFAULT_HEIGHT, 2));
        }

        public async void Later()
        {
            // The accept button is the "later" choice. Choosing Back returns false and keeps the
            // user on this page.
            var later = await _pageDialogService.DisplayAlertAsync(
                TextResource.Common_DialogProfileIsIncompleteTitle,
                TextResource.Common_DialogProfileIsIncompleteContent,
                TextResource.Common_DialogLater,
                TextResource.Common_Back);
            if (later == false)
                return;

            // The leading slash makes this an absolute navigation. It replaces the page stack with
            // the root tabbed page and selects the run tab.
            var result =
                await _navigationService.NavigateAsync("/RootNavigationPage/RootTabbedPage?selectedTab=RunTabPage");
            if (!result.Success)
            {
            }

            ;
        }

        public async void SaveProfile()
        {
            // A missing sex only prompts the user. Choosing "later" continues the save with Gender
            // left null.
            if (SelectedSex == null)
            {
                var later = await _pageDialogService.DisplayAlertAsync(
                    TextResource.Common_DialogProfileIsIncompleteTitle,
                    TextResource.Common_DialogProfileIsIncompleteContent,
                    TextResource.Common_DialogLater,
                    TextResource.Common_Back);
                if (later == false)
                    return;
            }

            using var http = new HttpManager();
            using var realm = Realms.Realm.GetInstance();
            // Without a network connection, an alert is shown and nothing is saved. The HTTP
            // client and the Realm are still disposed by their using declarations.
            if (!http.IsOnNetwork())
            {
                _pageDialogService.ShowNetworkOffAlert();
                return;
            }

            // The loading overlay stays up through the update, the local save and the navigation,
            // and closes when this block exits, including after a caught exception.
            using (UserDialogs.Instance.Loading(""))
            {
                try
                {
                    var user = realm.GetOrMakeUser();

                    // Age stays 0 unless the date of birth is on or before today's UTC date. The
                    // yyyyMMdd integers subtract so that a birthday not yet reached this year
                    // drops a year, for example (20240314 - 20000315) / 10000 = 239999 / 10000 =
                    // 23.
                    var age = 0;
                    if (DateOfBirth <= new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month,
                        DateTime.UtcNow.Day)) // user choose today is valid
                    {
                        var dobString = _dateOfBirth.ToString("yyyyMMdd"); //1989-08-02 00:00:00， 为了构建 string 类型的19890802
                        var now = System.Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")); //20190920，为了构建 int 类型的20190920
                        var dob = System.Convert.ToInt32(dobString); //19890802
                        age = (now - dob) / 10000; //（20190920-19890802）/10000 这里结果自动会向下取整
                    }

                    // Height is parsed from the Distance's string form. In imperial mode, weight
                    // is converted back to kilograms, for example 154 lb gives Round(69.85) = 70.
                    var beanUser = await http.UpdateUser(new BeanUserUpdate
                    {
                        UUID = user.UUID,
                        Age = age,
                        DateOfBirth = DateOfBirth.ToString("yyyyMMdd"),
                        Height = float.Parse(UserHeight.ToString()),
                        Weight = IsMetric ? UserWeight : (float) Math.Round(UserWeightPound * 0.453592f),
                        Gender = SelectedSex
                    });

                    // The user returned by the server, not the local copy, is what gets written to
                    // Realm before navigation.
                    realm.SaveUser(beanUser.ToUser());

                    var result =
                        await _navigationService.NavigateAsync("/RootNavigationPage/RootTabbedPage?selectedTab=RunTabPage");
                    if (!result.Success)
                    {
                    }

                    ;
                }
                catch (ApiException e)
                {
                    // API errors and other failures are handled apart, so the page stays open with
                    // the entered values after either kind.
                    OnApiException(e);
                }
                catch (Exception e)
                {
                    OnException(e);
                }
            }
        }

        /// <summary>
        /// Shows the server's message in a closable dialog only for SystemError. Other error codes
        /// produce no dialog.
        /// </summary>
        private void OnApiException(ApiException e)
        {
            if (e.ErrorCode == ErrorCode.ApiUserUpdated)
            {
            }

            if (e.ErrorCode == ErrorCode.SystemError)
            {
                _pageDialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
            }
        }

        /// <summary>
        /// Only HttpRequestException is reported, as the network-off alert. Other exceptions end
        /// the save with no message.
        /// </summary>
        private void OnException(Exception e)
        {
            if (e is System.Net.Http.HttpRequestException)
            {
                _pageDialogService.ShowNetworkOffAlert();
            }
        }
    }
}
