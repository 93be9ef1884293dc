/*
 * Loads one stored run record from Realm and shows it on a detail page, turning its raw fields
 * into bindable values, split paces and a GPS track. OnNavigatedTo passes the record index to
 * LoadRunningRecordData, which fills the properties and finally sets GpsList, whose setter sends
 * the track over MessagingCenter. Page commands switch tabs, open chart or share pages modally,
 * and, through an action sheet, either open a title popup or delete the record. A new title comes
 * back through a MessagingCenter subscription, and the _isOnNavigating flag stops share and chart
 * navigation from running twice at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using BranoLia;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using Valvadex.UIComponentsViewModels;
using Realms;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Valvadex.Support.Extensions;
using Xamarin.Essentials;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System.Net.Http;

namespace Valvadex.ViewModels
{
	/// <summary>
	/// Every property setter goes through SetProperty, which raises a change notification only when
	/// the value differs, so bindings update as LoadRunningRecordData assigns each value.
	/// </summary>
	public class RunningDetailInfoPageViewModel: BindableBase, INavigatedAware
	{
		private bool _isShareButtonVisible;
		public bool IsShareButtonVisible {
			get {
				return _isShareButtonVisible;
			}
			set {
				SetProperty(ref _isShareButtonVisible, value);
			}
		}

		int _tabIndex;
		public int TabIndex
		{
			get
			{
				return _tabIndex;
			}
			set
			{
				SetProperty(ref _tabIndex, value);
			}
		}

		string _runningTitle;
		public string RunningTitle
		{
			get
			{
				return _runningTitle;
			}
			set
			{
				SetProperty(ref _runningTitle, value);
			}
		}

		DateTime _registeredTime;
        public DateTime RegisteredTime
        {
            get
            {
                return this._registeredTime;
            }
            set
            {
                SetProperty(ref _registeredTime, value);
            }
        }

        DateTime _endTime;
        public DateTime EndTime
        {
            get
            {
                return this._endTime;
            }
            set
            {
                SetProperty(ref _endTime, value);
            }
        }

        double _distance;
        public double Distance
        {
            get
            {
                return this._distance;
            }
            set
            {
                SetProperty(ref _distance, value);
            }
        }

        TimeSpan _pace;
        public TimeSpan Pace
        {
            get
            {
                return this._pace;
            }
            set
            {
                SetProperty(ref _pace, value);
            }
        }

        double _speed;
        public double Speed
        {
            get
            {
                return this._speed;
            }
            set
            {
                SetProperty(ref _speed, value);
            }
        }

        TimeSpan _totalTime;
        public TimeSpan TotalTime
        {
            get
            {
                return this._totalTime;
            }
            set
            {
                SetProperty(ref _totalTime, value);
            }
        }

        TimeSpan _activeTime;
        public TimeSpan ActiveTime
        {
            get
            {
                return this._activeTime;
            }
            set
            {
                SetProperty(ref _activeTime, value);
            }
        }

        TimeSpan _walkingTime;
        public TimeSpan WalkingTime
        {
            get
            {
                return this._walkingTime;
            }
            set
            {
                SetProperty(ref _walkingTime, value);
            }
        }

        TimeSpan _runningTime;
        public TimeSpan RunningTime
        {
            get
            {
                return this._runningTime;
            }
            set
            {
                SetProperty(ref _runningTime, value);
            }
        }

        double _calories;
        public double Calories
        {
            get
            {
                return this._calories;
            }
            set
            {
                SetProperty(ref _calories, value);
            }
        }

        int _stepCount;
        public int StepCount
        {
            get
            {
                return this._stepCount;
            }
            set
            {
                SetProperty(ref _stepCount, value);
            }
        }

        double _cadence;
        public double Cadence
        {
            get
            {
                return this._cadence;
            }
            set
            {
                SetProperty(ref _cadence, value);
            }
        }

        double _altitude;
        public double Altitude
        {
            get
            {
                return this._altitude;
            }
            set
            {
                SetProperty(ref _altitude, value);
            }
        }

        double _headAngle;
        public double HeadAngle
        {
            get
            {
                return _headAngle;
            }
            set
            {
                SetProperty(ref _headAngle, value);
            }
        }

        bool _isHeadAnglePositive;
        public bool IsHeadAnglePositive
        {
            get
            {
                return _isHeadAnglePositive;
            }
            set
            {
                SetProperty(ref _isHeadAnglePositive, value);
            }
        }

        double _stepAngle;
        public double StepAngle
        {
            get
            {
                return _stepAngle;
            }
            set
            {
                SetProperty(ref _stepAngle, value);
            }
        }

        bool _isStepAnglePositive;
        public bool IsStepAnglePositive
        {
            get
            {
                return _isStepAnglePositive;
            }
            set
            {
                SetProperty(ref _isStepAnglePositive, value);
            }
        }

        double _stepWidth;
        public double StepWidth
        {
            get
            {
                return _stepWidth;
            }
            set
            {
                SetProperty(ref _stepWidth, value);
            }
        }

        double _stepLength;
        public double StepLength
        {
            get
            {
                return this._stepLength;
            }
            set
            {
                SetProperty(ref _stepLength, value);
            }
        }

        double _verticalOscillation;
        public double VerticalOscillation
        {
            get
            {
                return _verticalOscillation;
            }
            set
            {
                SetProperty(ref _verticalOscillation, value);
            }
        }

        /// <summary>
        /// Stance time as a whole-number percent of stance plus flight time, worked out in
        /// LoadRunningRecordData.
        /// </summary>
        int _contactFlightRatio;
        public int ContactFlightRatio
        {
            get
            {
                return _contactFlightRatio;
            }
            set
            {
                SetProperty(ref _contactFlightRatio, value);
            }
        }

        /// <summary>
        /// Text such as "27% : 73%" (flight share first), or "-" when ContactFlightRatio is not
        /// above zero.
        /// </summary>
        string _contactFlightRatioString;
        public string ContactFlightRatioString
        {
            get
            {
                return _contactFlightRatioString;
            }
            set
            {
                SetProperty(ref _contactFlightRatioString, value);
            }
        }

        double _flightTime;
        public double FlightTime
        {
            get
            {
                return _flightTime;
            }
            set
            {
                SetProperty(ref _flightTime, value);
            }
        }

        double _stanceTime;
        public double StanceTime
        {
            get
            {
                return _stanceTime;
            }
            set
            {
                SetProperty(ref _stanceTime, value);
            }
        }

        double _shock;
        public double Shock
        {
            get
            {
                return _shock;
            }
            set
            {
                SetProperty(ref _shock, value);
            }
        }

        double _legStiffness;
        public double LegStiffness
        {
            get
            {
                return this._legStiffness;
            }
            set
            {
                SetProperty(ref _legStiffness, value);
            }
        }

        double _maxLoad;
        public double MaxLoad
        {
            get
            {
                return _maxLoad;
            }
            set
            {
                SetProperty(ref _maxLoad, value);
            }
        }

        double _maxLoadLeft;
        public double MaxLoadLeft
        {
            get
            {
                return _maxLoadLeft;
            }
            set
            {
                SetProperty(ref _maxLoadLeft, value);
            }
        }

        double _maxLoadRight;
        public double MaxLoadRight
        {
            get
            {
                return _maxLoadRight;
            }
            set
            {
                SetProperty(ref _maxLoadRight, value);
            }
        }

        /// <summary>
        /// Left share of the combined left and right max load, 0.5 when both are zero; passed to
        /// the MaxForce chart.
        /// </summary>
        double _maxLoadRatio;
        public double MaxLoadRatio
        {
            get
            {
                return _maxLoadRatio;
            }
            set
            {
                SetProperty(ref _maxLoadRatio, value);
            }
        }

        double _symmetry;
        public double Symmetry
        {
            get
            {
                return _symmetry;
            }
            set
            {
                SetProperty(ref _symmetry, value);
            }
        }

        /// <summary>
        /// SymmetryLeft and SymmetryRight split 100 around the stored balance value and are rounded
        /// to one decimal.
        /// </summary>
        float _symmetryLeft;
        public float SymmetryLeft
        {
            get
            {
                return _symmetryLeft;
            }
            set
            {
                SetProperty(ref _symmetryLeft, value);
            }
        }

        float _symmetryRight;
        public float SymmetryRight
        {
            get
            {
                return _symmetryRight;
            }
            set
            {
                SetProperty(ref _symmetryRight, value);
            }
        }

        double _symmetryGap;
        public double SymmetryGap
        {
            get
            {
                return _symmetryGap;
            }
            set
            {
                SetProperty(ref _symmetryGap, value);
            }
        }

        /// <summary>
        /// SymmetryLeft as a fraction of 1, passed to the Symmetry chart.
        /// </summary>
        double _symmetryRatio;
        public double SymmetryRatio
        {
            get
            {
                return _symmetryRatio;
            }
            set
            {
                SetProperty(ref _symmetryRatio, value);
            }
        }

        bool _isSymmetryRightBigger;
        public bool IsSymmetryRightBigger
        {
            get
            {
                return _isSymmetryRightBigger;
            }
            set
            {
                SetProperty(ref _isSymmetryRightBigger, value);
            }
        }

        double _consistency;
        public double Consistency
        {
            get
            {
                return _consistency;
            }
            set
            {
                SetProperty(ref _consistency, value);
            }
        }

        double _consistencyLeft;
        public double ConsistencyLeft
        {
            get
            {
                return _consistencyLeft;
            }
            set
            {
                SetProperty(ref _consistencyLeft, value);
            }
        }

        double _consistencyRight;
        public double ConsistencyRight
        {
            get
            {
                return _consistencyRight;
            }
            set
            {
                SetProperty(ref _consistencyRight, value);
            }
        }

		/// <summary>
		/// Setting the list also sends it under "GpsList" with this view model as sender. The
		/// constructor's assignment therefore sends an empty list before a record is loaded.
		/// </summary>
		List<Point> _gpsList;
		public List<Point> GpsList
        {
            get
            {
                return _gpsList;
            }
			set
            {
                SetProperty(ref _gpsList, value);
                MessagingCenter.Send(this, "GpsList", GpsList);
			}
		}

		/// <summary>
		/// Filled by LoadRunningRecordData with one entry per whole distance unit reached.
		/// </summary>
		ObservableCollection<SplitsItemViewModel> _splitItemList;
        public ObservableCollection<SplitsItemViewModel> SplitItemList
        {
            get
            {
                return _splitItemList;
            }
            set
            {
                SetProperty(ref _splitItemList, value);
            }
        }

        /// <summary>
        /// Read from the preference on each get and never raised through SetProperty, so a unit
        /// change made while the page is open is not pushed to the view.
        /// </summary>
        public string SplitsViewDistanceUnit
        {
            get
            {
                return PreferencesHelper.IsMetric ? TextResource.SplitsView_LabelKm : TextResource.SplitsView_LabelMile;
            }
        }

        public DelegateCommand EditCommand { get; set; }
        public DelegateCommand DeleteCommand { get; set; }
        public DelegateCommand OpenSharePageCommand { get; set; }

        public Command<string> ChangeTabCommand { get; set; }
        public Command<MetricChartTypeEnum> ShowMetricChartCommand { get; set; }

        /// <summary>
        /// Null until OnNavigatedTo receives a long index. EditTitle and DeleteRunningRecord return
        /// early while it is null.
        /// </summary>
        long? _runningRecordIndex;
		private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IUserDialogs _userDialogs;

        public RunningDetailInfoPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IUserDialogs userDialogs)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _userDialogs = userDialogs;

            #region Command setups

            ChangeTabCommand = new Command<string>(ChangeTab);
            ShowMetricChartCommand = new Command<MetricChartTypeEnum>(ShowMetricChart);
            DeleteCommand = new DelegateCommand(DeleteRunningRecord);
            EditCommand = new DelegateCommand(ShowEditActionSheet);
            OpenSharePageCommand = new DelegateCommand(NavigateToSharePage);
            #endregion

            #region Properties initialize

            TabIndex = 0;
            GpsList = new List<Point>();
            SplitItemList = new ObservableCollection<SplitsItemViewModel>();
			// Share is offered on iOS and on Android with major version 7 or higher.
			IsShareButtonVisible = DeviceInfo.Platform == DevicePlatform.iOS || (DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Version.Major >6);

            #endregion

            #region Messsages subscription

            // The title popup sends its new title under "RunningTitle"; this only updates the
            // displayed title and does not write to Realm.
            MessagingCenter.Subscribe<PromptPopupPageViewModel, string>(this, "RunningTitle", (sender, arg) =>
            {
                RunningTitle = arg;
            });
            #endregion
        }

		/// <summary>
		/// Shared by NavigateToSharePage and ShowMetricChart, so a second tap while either one is
		/// awaiting navigation is ignored.
		/// </summary>
		bool _isOnNavigating = false;

		/// <summary>
		/// Sends the index and the raw distance, pace and total time fields to the share page,
		/// opened modally in its own navigation page.
		/// </summary>
		private async void NavigateToSharePage()
		{
			if (_isOnNavigating) return;

			_isOnNavigating = true;

			var navigationParam = new NavigationParameters ();
			navigationParam.Add ("RunningRecordIndex", _runningRecordIndex);
			navigationParam.Add ("RunningDistance", _distance);
			navigationParam.Add ("RunningPace", _pace);
			navigationParam.Add ("RunningTime", _totalTime);

			var result = await _navigationService.NavigateAsync ("RootNavigationPage/SharePage", navigationParam, useModalNavigation: true);

			if (!result.Success) {

			}

			_isOnNavigating = false;
		}


        /// <summary>
        /// Opens the prompt popup with the current title and index; the edited title comes back
        /// through the "RunningTitle" subscription, not through this method.
        /// </summary>
        private async void EditTitle()
		{
			if (!_runningRecordIndex.HasValue) return;

            var navigationParam = new NavigationParameters();
            navigationParam.Add("RunningTitle", RunningTitle);
            navigationParam.Add("RunningRecordIndex", _runningRecordIndex);

			var result = await _navigationService.NavigateAsync("PromptPopupPage", navigationParam);

            if (!result.Success)
            {

            }
        }

		/// <summary>
		/// Asks for confirmation first, then deletes the record remotely if it was uploaded, then
		/// locally, and finally leaves the page.
		/// </summary>
		private async void DeleteRunningRecord()
		{
			if (!_runningRecordIndex.HasValue) return;

			var result = await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDeleteRunningRecordTitle, TextResource.Common_DialogDeleteRunningRecordContent, TextResource.Common_Delete, TextResource.Common_Cancel);

			if (!result)
			{
				return;
			}

			// Checked again after the awaited dialog, before any work starts.
			if (!_runningRecordIndex.HasValue)
			{
				return;
			}
			// The three using blocks dispose in reverse order, so the loading indicator closes
			// before the Realm instance and HTTP manager are released.
			using (var http = new HttpManager())
			{
				using (var realm = Realm.GetInstance())
				{
					using (var loading = UserDialogs.Instance.Loading("", null, null, true))
					{
						try
						{
							RunningRecord record = realm.Find<Valvadex.Core.Models.Domains.RunningRecord>(_runningRecordIndex);
							// An uploaded record needs a network connection. Without one, an alert
							// is shown and nothing is removed in either place.
							if (record.Uploaded.Value)
							{
								if (!http.IsOnNetwork())
								{
									this._pageDialogService.ShowNetworkOffAlert();
									return;
								}
								// The server id is the record's UuidBytes read as a Guid. If this
								// call throws, control jumps to a catch before the local removal,
								// so the record stays on the device.
								await http.RemoveRunningRecord(new Guid(record.UuidBytes).ToString(),default(System.Threading.CancellationToken));
							}

							// Realm only allows removals inside a write transaction; the page goes
							// back only after it commits.
							realm.Write(() => realm.Remove(record));
							await _navigationService.GoBackAsync();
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
		}
        /// <summary>
        /// The command parameter is the tab number as text, e.g. "2" sets TabIndex to 2; text that
        /// is not a number makes int.Parse throw.
        /// </summary>
        private void ChangeTab(string index)
        {
            TabIndex = int.Parse(index);
        }



        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Loads only when the parameter is a boxed long; an int value or a missing key skips
        /// loading, so the page keeps its defaults.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
			if(parameters["RunningRecordIndex"] is long) {
				var runningRecordIndex = (long)parameters["RunningRecordIndex"];
				LoadRunningRecordData(runningRecordIndex);
			}
        }

		/// <summary>
		/// Opens the chart page modally behind a loading indicator. The MaxForce and Symmetry
		/// charts also get their precomputed ratios and values.
		/// </summary>
		private async void ShowMetricChart(MetricChartTypeEnum metric)
		{
			if (_isOnNavigating) return;

			_isOnNavigating = true;

			using(var loading = UserDialogs.Instance.Loading("", null, null, true))
			{
				var navigationParam = new NavigationParameters();
				navigationParam.Add("UnitType", metric);
                navigationParam.Add("RunningRecordIndex", _runningRecordIndex);

				if (metric == MetricChartTypeEnum.MaxForce)
				{
					navigationParam.Add("MaxLoadLeft", MaxLoadLeft);
					navigationParam.Add("MaxLoadRatio", MaxLoadRatio);
					navigationParam.Add("MaxLoadRight", MaxLoadRight);
				}

                if (metric == MetricChartTypeEnum.Symmetry)
				{
					navigationParam.Add("SymmetryRatio", SymmetryRatio);
                }

				var result = await _navigationService.NavigateAsync("RootNavigationPage/MetricChartPage", navigationParam, useModalNavigation: true);

				if (!result.Success)
				{

				}
			}
			// Cleared only after the loading indicator is disposed, once navigation has returned.
			_isOnNavigating = false;
		}

		/// <summary>
		/// async void: the caller does not wait, so the properties fill in after OnNavigatedTo
		/// returns.
		/// </summary>
		private async void LoadRunningRecordData(long runningRecordIndex)
        {
            _runningRecordIndex = runningRecordIndex;

            using (var realm = await Realm.GetInstanceAsync())
            {
                RunningRecord runningRecord = realm.Find<RunningRecord>(runningRecordIndex);

				// Distance conversion factor
				float distanceUnit = 1000;

				if (!PreferencesHelper.IsMetric)
				{
					distanceUnit = 1609;
				}

                RunningTitle = runningRecord.Title;
                // RegisteredTime is stored as POSIX milliseconds and is shown in local time.
                RegisteredTime = runningRecord.RegisteredTime.FromPosixMill().ToLocalTime();
                Distance = runningRecord.Distance ?? 0;
                Speed = new Support.Math.Speed(runningRecord.Speed ?? 0).ToMps();
                // When the speed cannot be turned into a pace, Pace is zero, which also feeds the
                // split bar math below.
                Pace = new Support.Math.Speed(runningRecord.Speed ?? 0).ToPaceKm() ?? TimeSpan.Zero;

                TotalTime = TimeSpan.FromMilliseconds(runningRecord.TotalTime ?? 0);
                ActiveTime = TimeSpan.FromMilliseconds(runningRecord.ActivityTime ?? 0);
                RunningTime = TimeSpan.FromMilliseconds(runningRecord.RunningTime ?? 0);
                // Walking time is whatever active time is not running time, e.g. 40 min active
                // with 30 min running gives 10 min.
                WalkingTime = ActiveTime.Subtract(RunningTime);

                // End time is the start plus total time, so it includes any inactive time.
                EndTime = RegisteredTime.Add(TotalTime);
                Calories = runningRecord.Calories ?? 0;
                StepCount = runningRecord.StepCount ?? 0;

                Cadence = runningRecord.Cadence ?? 0;
                // A missing altitude becomes NaN instead of 0, so a real zero can be told apart
                // from no data.
                Altitude = runningRecord.Altitude ?? Single.NaN;
                HeadAngle = runningRecord.HeadAngle ?? 0;

                StepAngle = runningRecord.StepAngle ?? 0;
                IsStepAnglePositive = StepAngle >= 0;

                StepWidth = runningRecord.StepWidth ?? 0;
                StepLength = runningRecord.StepLength ?? 0;
                VerticalOscillation = runningRecord.VerticalOscillation ?? 0;
                // Both times are stored scaled by 1000 here; a null stays null through the
                // multiplication and then becomes 0.
                FlightTime = (runningRecord.FlightTime * 1000) ?? 0;
                StanceTime = (runningRecord.ContactTime * 1000) ?? 0;
               
                // E.g. stance 220 and flight 80 give 220 / 300 * 100 = 73.3, rounded to 73, and
                // the string becomes "27% : 73%".
                ContactFlightRatio = (int)Math.Round((StanceTime / (FlightTime + StanceTime) * 100));
                ContactFlightRatioString = (100 - ContactFlightRatio) + "% : " + ContactFlightRatio + "%";

                if (!(ContactFlightRatio > 0)) ContactFlightRatioString = "-";

                Shock = runningRecord.Impact ?? 0;
                LegStiffness = runningRecord.LegStiffness ?? 0;

                MaxLoad = runningRecord.MaxLoad ?? 0;
                MaxLoadLeft = runningRecord.MaxLoadLeft ?? 0;
                MaxLoadRight = runningRecord.MaxLoadRight ?? 0;


				// E.g. left 600 and right 400 give 0.6. The zero case gives 0.5 so the chart is
				// centred instead of dividing by zero.
				if (Math.Abs(MaxLoadLeft + MaxLoadRight) > 0)
				{
					MaxLoadRatio = MaxLoadLeft / (MaxLoadLeft + MaxLoadRight);
				}
				else
				{
					MaxLoadRatio = 0.5;
				}

				// A balance of 4 gives left 52.0 and right 48.0, a gap of 4 and a SymmetryRatio of
				// 0.52; a balance of 0 gives 50 on each side.
				float symmetry = runningRecord.Balance ?? 0;
				SymmetryLeft = (float)Math.Round(50 + symmetry / 2.0f,1);
				SymmetryRight = (float)Math.Round(50 - symmetry / 2.0f,1);
				SymmetryGap = SymmetryLeft - SymmetryRight;
				Symmetry = symmetry;

				SymmetryRatio = SymmetryLeft / 100.0f;

				Consistency = runningRecord.Stability ?? 0;
                ConsistencyLeft = runningRecord.StabilityLeft ?? 0;
                ConsistencyRight = runningRecord.StabilityRight ?? 0;

                List<RunningLocation> runningLocations = realm.Find<RunningRecord>(runningRecordIndex).Locations.ToList();

                // Drops points without a distance, sorts by distance and groups by whole units
                // reached. With 1000 m, points at 0 to 999 m go to group 0 and 1000 to 1999 m to
                // group 1. Each group keeps its first and last point.
                List<(RunningLocation First, RunningLocation Last)> runningLocationsByUnit = runningLocations.Where(runningLocation => runningLocation.Distance != null).OrderBy(runningLocation => runningLocation.Distance).GroupBy(runningLocation => (int)(runningLocation.Distance / distanceUnit)).Select(groupedLocation => (groupedLocation.First(), groupedLocation.Last())).ToList();

                // With a single group or none, one split using the overall pace is shown instead.
                if (runningLocationsByUnit.Count > 1)
                {
                    RunningLocation beforeLast = null;

                    foreach (var runningLocation in runningLocationsByUnit)
                    {
                        TimeSpan tempPace = TimeSpan.Zero;

                        // The first split divides cumulative milliseconds by cumulative distance
                        // at its last point. E.g. 294000 ms over 980 m gives 300, read as 300
                        // seconds.
                        if (beforeLast == null)
                        {
                            var mills = runningLocation.Last.TotalTime;
                            var distance = runningLocation.Last.Distance;

                            var result = (float?)mills / distance;

                            var value = result ?? double.NaN;

                            // A null time or distance gives NaN, and a value too large for
                            // TimeSpan would throw, so both leave the pace at zero.
                            if (!double.IsNaN(value) && value <= TimeSpan.MaxValue.TotalSeconds)
                            {
                                tempPace = TimeSpan.FromSeconds(value);
                            }
                        }
                        else
                        {
                            // Later splits use only the time and distance added since the previous
                            // group's last point, e.g. 310000 ms over 1000 m gives 310 seconds.
                            var mills = runningLocation.Last.TotalTime - beforeLast.TotalTime ?? 0;
                            double distance = (runningLocation.Last.Distance - beforeLast.Distance).Value;
                            tempPace = TimeSpan.FromSeconds(mills / distance);
                        }

                        // A split faster than the overall pace gets a bar longer than 0.6. The
                        // difference is clamped to ±180 s and scaled to ±0.4, so bars range 0.2 to
                        // 1.0. E.g. overall 300 s and split 240 s give 60 → 0.133 → 0.733.
                        double paceDiff = Math.Min(180, Math.Max(-180, Pace.TotalSeconds - tempPace.TotalSeconds));
                        double paceDiffPercentage = paceDiff * 0.4 / 180;
                        float tempBarLength = (float)(0.6f + paceDiffPercentage);

                        // Order is the group number plus one, so the first unit is split 1.
                        SplitItemList.Add(new SplitsItemViewModel()
                        {
                            Order = (int)(runningLocation.First.Distance / distanceUnit) + 1,
                            Pace = tempPace,
                            Ratio = tempBarLength
                        });

                        beforeLast = runningLocation.Last;
                    }
                }
                else
                {
                    SplitItemList.Add(new SplitsItemViewModel() { Order = 1, Pace = Pace, Ratio = 0.6f });
                }

				// Assigned last, so the message sent by the GpsList setter carries the filled
				// track. Only points that have both coordinates are kept.
				GpsList = runningLocations.Where(location => location.Latitude != null && location.Longitude != null).Select(location => new Point(location.Latitude.Value, location.Longitude.Value)).ToList();
            }
        }

		private void OnApiException(ApiException e)
        {
			
		}

        /// <summary>
        /// Only HttpRequestException shows the delete error dialog; any other exception has no
        /// visible effect.
        /// </summary>
        private async void OnException(Exception e)
        {
			if(e is HttpRequestException)
			{
				await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDeleteErrorOccuredTitle, TextResource.Common_DialogDeleteErrorOccuredContent, TextResource.Common_OK);
			}
			else
            {
			}
		}

		/// <summary>
		/// On Android, Delete is an ordinary option. On iOS it is the destructive button. On any
		/// other platform result stays null and the method returns.
		/// </summary>
		private async void ShowEditActionSheet()
		{
			string result = null;
			if (DeviceInfo.Platform == DevicePlatform.Android)
			{
				result = await _userDialogs.ActionSheetAsync(null, TextResource.Common_Cancel, null, null, new string[] { TextResource.Common_Delete, TextResource.Common_EditTitle });
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
			{
				result = await _userDialogs.ActionSheetAsync(null, TextResource.Common_Cancel, TextResource.Common_Delete, null, new string[] { TextResource.Common_EditTitle });
            }

			// The choice is matched against the same resource strings shown in the sheet, so
			// renaming one must keep the comparison in step.
			if (result == TextResource.Common_Cancel || result == null) return;

			if (result == TextResource.Common_EditTitle)
			{
                EditTitle();
			}

			if (result == TextResource.Common_Delete)
			{
                DeleteRunningRecord();
			}
		}
	}
}
