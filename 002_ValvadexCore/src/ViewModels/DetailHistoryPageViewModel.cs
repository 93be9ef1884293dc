/*
 * Backs a page that shows one saved running record in detail and lets the user rename it, delete
 * it, open a metric chart or go back. LoadDataAsync reads the record from Realm on a background
 * task, converts its nullable raw values into display units and derived ratios, and builds
 * per-kilometre split rows and a GPS point list. Split rows are handed to the UI thread, while
 * scalar properties are set directly through SetProperty. The rename and delete commands each open
 * their own Realm write transaction and call HttpManager inside it, committing only after the
 * server call returns. IsBusy is raised around these operations, and chart navigation checks it
 * before starting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Prism.Navigation;
using System.Linq;
using Valvadex.Core.Models.Domains;
using Realms;
using Valvadex.Core.UserControlViewModels;
using System.Collections.ObjectModel;
using Valvadex.Support.Math;
using Valvadex.Core.Support;
using Valvadex.Support.Extensions;
using Valvadex.Core.Properties;
using Prism.Services;
using Plugin.Connectivity;
using Valvadex.Core.Services.Http;
using Prism.Commands;
using Valvadex.Core.UserControl;

namespace Valvadex.Core.ViewModels
{
    public class DetailHistoryPageViewModel : ViewModelBase<NavigationParams.DetailHistoryNavigationParam>
    {
        /// <summary>
        /// Backing fields for the bound properties below; each is replaced on every successful load
        /// and keeps its default when the record is not found.
        /// </summary>
        string _runningTitle;
        string _registeredTime;
        float _distance;
        TimeSpan _pace;
        float _speed;
        TimeSpan _totalTime;
        TimeSpan _activeTime;
        TimeSpan _runningTime;
        float _calories;
        int _stepCount;
        float _cadence;
        float _altitude;
        float _headAngle;
        bool _isHeadAnglePositive;
        float _stepAngle;
        bool _isStepAnglePositive;
        float _stepWidth;
        float _stepLength;
        float _verticalOscillation;
        int _contactFlightRatio;
        string _contactFlightRatioString;
        float _flightTime;
        float _stanceTime;
        float _shock;
        float _legStiffness;
        float _maxLoad;
        float _maxLoadLeft;
        float _maxLoadRight;
        float _maxLoadRatio;
        float _symmetry;
        float _symmetryLeft;
        float _symmetryRight;
        float _symmetryGap;
        float _symmetryRatio;
        bool _isSymmetryRightBigger;
        float _consistency;
        float _consistencyLeft;
        float _consistencyRight;
        /// <summary>
        /// Latitude and longitude pairs for the route; LoadDataAsync replaces the whole list rather
        /// than changing it in place.
        /// </summary>
        List<Point> _gpsList;
        /// <summary>
        /// Split rows, one per kilometre group; this instance is only cleared and refilled on the
        /// main thread, never replaced after construction.
        /// </summary>
        ObservableCollection<SplitItemViewModel> _splitItemList;
        readonly IPageDialogService _dialogService;
        /// <summary>
        /// Shared HTTP client taken once in the constructor and used by both the rename and delete
        /// commands.
        /// </summary>
        HttpManager _http;

        public string RunningTitle
        {
            get { return this._runningTitle; }
            set { SetProperty(ref this._runningTitle, value); }
        }
        public string RegisteredTime
        {
            get { return this._registeredTime; }
            set { SetProperty(ref this._registeredTime, value); }
        }
        public float Distance
        {
            get { return this._distance; }
            set { SetProperty(ref this._distance, value); }
        }
        public TimeSpan Pace
        {
            get { return this._pace; }
            set { SetProperty(ref this._pace, value); }
        }
        public float Speed
        {
            get { return this._speed; }
            set { SetProperty(ref this._speed, value); }
        }
        public TimeSpan TotalTime
        {
            get { return this._totalTime; }
            set { SetProperty(ref this._totalTime, value); }
        }
        public TimeSpan ActiveTime
        {
            get { return this._activeTime; }
            set { SetProperty(ref this._activeTime, value); }
        }
        public TimeSpan RunningTime
        {
            get { return this._runningTime; }
            set { SetProperty(ref this._runningTime, value); }
        }
        public float Calories
        {
            get { return this._calories; }
            set { SetProperty(ref this._calories, value); }
        }
        public int StepCount
        {
            get { return this._stepCount; }
            set { SetProperty(ref this._stepCount, value); }
        }
        public float Cadence
        {
            get { return this._cadence; }
            set { SetProperty(ref this._cadence, value); }
        }
        public float Altitude
        {
            get { return this._altitude; }
            set { SetProperty(ref this._altitude, value); }
        }
        /// <summary>
        /// Holds the magnitude only; the sign is kept separately in IsHeadAnglePositive so the view
        /// can show direction apart from size.
        /// </summary>
        public float HeadAngle
        {
            get { return this._headAngle; }
            set { SetProperty(ref this._headAngle, value); }
        }
        public bool IsHeadAnglePositive
        {
            get { return this._isHeadAnglePositive; }
            set { SetProperty(ref this._isHeadAnglePositive, value); }
        }
        public float StepAngle
        {
            get { return this._stepAngle; }
            set { SetProperty(ref this._stepAngle, value); }
        }
        public bool IsStepAnglePositive
        {
            get { return this._isStepAnglePositive; }
            set { SetProperty(ref this._isStepAnglePositive, value); }
        }
        public float StepWidth
        {
            get { return this._stepWidth; }
            set { SetProperty(ref this._stepWidth, value); }
        }
        public float StepLength
        {
            get { return this._stepLength; }
            set { SetProperty(ref this._stepLength, value); }
        }
        public float VerticalOscillation
        {
            get { return this._verticalOscillation; }
            set { SetProperty(ref this._verticalOscillation, value); }
        }
        /// <summary>
        /// Stance share of stance plus flight time, as a whole percentage from 0 to 100.
        /// </summary>
        public int ContactFlightRatio
        {
            get { return this._contactFlightRatio; }
            set { SetProperty(ref this._contactFlightRatio, value); }
        }
        /// <summary>
        /// Reads as flight share first, then stance share, or a notice text when the ratio is zero
        /// or below.
        /// </summary>
        public string ContactFlightRatioString
        {
            get { return this._contactFlightRatioString; }
            set { SetProperty(ref this._contactFlightRatioString, value); }
        }
        public float FlightTime
        {
            get { return this._flightTime; }
            set { SetProperty(ref this._flightTime, value); }
        }
        public float StanceTime
        {
            get { return this._stanceTime; }
            set { SetProperty(ref this._stanceTime, value); }
        }
        public float Shock
        {
            get { return this._shock; }
            set { SetProperty(ref this._shock, value); }
        }
        public float LegStiffness
        {
            get { return this._legStiffness; }
            set { SetProperty(ref this._legStiffness, value); }
        }
        public float MaxLoad
        {
            get { return this._maxLoad; }
            set { SetProperty(ref this._maxLoad, value); }
        }
        public float MaxLoadLeft
        {
            get { return this._maxLoadLeft; }
            set { SetProperty(ref this._maxLoadLeft, value); }
        }
        public float MaxLoadRight
        {
            get { return this._maxLoadRight; }
            set { SetProperty(ref this._maxLoadRight, value); }
        }
        /// <summary>
        /// Left load as a fraction of left plus right load, so 0.5 means both sides carried the
        /// same peak load.
        /// </summary>
        public float MaxLoadRatio
        {
            get { return this._maxLoadRatio; }
            set { SetProperty(ref this._maxLoadRatio, value); }
        }
        public float Symmetry
        {
            get { return this._symmetry; }
            set { SetProperty(ref this._symmetry, value); }
        }
        public float SymmetryLeft
        {
            get { return this._symmetryLeft; }
            set { SetProperty(ref this._symmetryLeft, value); }
        }
        public float SymmetryRight
        {
            get { return this._symmetryRight; }
            set { SetProperty(ref this._symmetryRight, value); }
        }
        public float SymmetryGap
        {
            get { return this._symmetryGap; }
            set { SetProperty(ref this._symmetryGap, value); }
        }
        /// <summary>
        /// SymmetryLeft scaled to a 0 to 1 fraction for use as a bar length.
        /// </summary>
        public float SymmetryRatio
        {
            get { return this._symmetryRatio; }
            set { SetProperty(ref this._symmetryRatio, value); }
        }
        /// <summary>
        /// True when the raw balance is zero or negative, so an exactly even record counts as
        /// right-bigger.
        /// </summary>
        public bool IsSymmetryRightBigger
        {
            get { return this._isSymmetryRightBigger; }
            set { SetProperty(ref this._isSymmetryRightBigger, value); }
        }
        public float Consistency
        {
            get { return this._consistency; }
            set { SetProperty(ref this._consistency, value); }
        }
        public float ConsistencyLeft
        {
            get { return this._consistencyLeft; }
            set { SetProperty(ref this._consistencyLeft, value); }
        }
        public float ConsistencyRight
        {
            get { return this._consistencyRight; }
            set { SetProperty(ref this._consistencyRight, value); }
        }
        public List<Point> GpsList
        {
            get { return this._gpsList; }
            set { SetProperty(ref this._gpsList, value); }
        }
        public ObservableCollection<SplitItemViewModel> SplitItemList
        {
            get { return this._splitItemList; }
            set { SetProperty(ref this._splitItemList, value); }
        }
        /// <summary>
        /// Takes an object read dynamically, which must expose NewRunningTitle.Text; see
        /// ChangeRunningTitle.
        /// </summary>
        public DelegateCommand<object> ChangeRunningTitleCommand { get; set; }
        public DelegateCommand NavigateToBackCommand { get; set; }
        public DelegateCommand DeleteRunningRecordCommand { get; set; }
        /// <summary>
        /// A Xamarin.Forms Command rather than a Prism DelegateCommand, so the chart type arrives
        /// as a typed parameter from the view.
        /// </summary>
        public Command<MetricChartType> NavigateToChartCommand { get; set; }

        public DetailHistoryPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            this._dialogService = dialogService;

            this.ChangeRunningTitleCommand = new DelegateCommand<object>(ChangeRunningTitle);
            this.DeleteRunningRecordCommand = new DelegateCommand(DeleteRunningRecord);
            this.NavigateToBackCommand = new DelegateCommand(NavigateToBack);
            this.NavigateToChartCommand = new Command<MetricChartType>(NavigateToChart);

            // Both lists start empty so bindings have a non-null source before the first load
            // finishes.
            this.GpsList = new List<Point>();
            this.SplitItemList = new ObservableCollection<SplitItemViewModel>();

            this._http = HttpManager.GetInstance();
        }
        /// <summary>
        /// Runs the whole load on a thread-pool task, so property setters fire their change
        /// notifications off the UI thread; only the collection refill is marshalled back.
        /// </summary>
        protected override Task LoadDataAsync(NavigationParams.BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                // Any other parameter type, or a record index that finds nothing, leaves every
                // property at its previous value.
                if(param is NavigationParams.DetailHistoryNavigationParam value)
                {
                    // The Realm instance is disposed at the end of this block, so all values are
                    // copied into plain properties and lists before leaving it.
                    using(var realm = Realm.GetInstance())
                    {
                        var runningRecord = realm.Find<RunningRecord>(value.RunningRecordIndex);

                        if(runningRecord == null)
                        {
                            return;
                        }

                        var splitItems = new List<SplitItemViewModel>();

                        RunningTitle = runningRecord.Title;
                        // The stored time is Unix milliseconds; the en-US culture fixes month
                        // names and the AM/PM designator regardless of device locale, giving the
                        // full month name, day, four spaces, then 12-hour time.
                        RegisteredTime = runningRecord.RegisteredTime.FromPosixMill().ToLocalTime().ToString("MMMM dd    h:mmtt", new System.Globalization.CultureInfo("en-US"));
                        // Lifted nullable division keeps a null distance null, so the fallback
                        // yields 0; otherwise metres become kilometres, e.g. 5230 becomes 5.23.
                        Distance = (runningRecord.Distance / 1000f) ?? 0;
                        Pace = TimeSpan.FromSeconds(runningRecord.Pace ?? 0);
                        // Stored speed goes through the Speed type's ToKph conversion before
                        // display.
                        Speed = (float)new Speed((double)(runningRecord.Speed ?? 0)).ToKph();
                        TotalTime = TimeSpan.FromMilliseconds(runningRecord.TotalTime ?? 0);
                        ActiveTime = TimeSpan.FromMilliseconds(runningRecord.ActivityTime ?? 0);
                        RunningTime = TimeSpan.FromMilliseconds(runningRecord.RunningTime ?? 0);
                        Calories = runningRecord.Calories ?? 0;
                        StepCount = runningRecord.StepCount ?? 0;
                        Cadence = runningRecord.Cadence ?? 0;
                        // A missing altitude becomes NaN rather than 0, so the view can tell
                        // absent data from sea level.
                        Altitude = runningRecord.Altitude ?? float.NaN;
                        HeadAngle = Math.Abs(runningRecord.HeadAngle ?? 0);
                        // Comparing a null HeadAngle with 0 is false under lifted comparison, so a
                        // missing value shows as negative, while a missing StepAngle below becomes
                        // 0 and shows as positive.
                        IsHeadAnglePositive = runningRecord.HeadAngle >= 0;
                        StepAngle = runningRecord.StepAngle ?? 0;
                        IsStepAnglePositive = StepAngle >= 0;
                        // The multiplication stays null when the source is null, so ?? applies to
                        // the scaled result; the same pattern is used for vertical oscillation and
                        // the two time values.
                        StepWidth = (runningRecord.StepWidth * 100) ?? 0;
                        StepLength = runningRecord.StepLength ?? 0;
                        VerticalOscillation = (runningRecord.VerticalOscillation * 100) ?? 0;
                        FlightTime = (runningRecord.FlightTime * 1000) ?? 0;
                        StanceTime = (runningRecord.ContactTime * 1000) ?? 0;
                        // Example: stance 250 and flight 100 give 250 / 350 * 100 = 71.43, rounded
                        // to 71.
                        ContactFlightRatio = (int)Math.Round(StanceTime / (FlightTime + StanceTime) * 100);
                        // With a ratio of 71 this reads "29% : 71%", flight share first.
                        ContactFlightRatioString = (100 - ContactFlightRatio) + "% : " + ContactFlightRatio + "%";
                        // A zero stance time gives a ratio of 0, which is reported as invalid
                        // instead of "100% : 0%".
                        if(ContactFlightRatio <= 0)
                        {
                            ContactFlightRatioString = "Data is invalid";
                        }
                        Shock = runningRecord.Impact ?? 0;
                        LegStiffness = runningRecord.LegStiffness ?? 0;
                        MaxLoad = runningRecord.MaxLoad ?? 0;
                        MaxLoadLeft = runningRecord.MaxLoadLeft ?? 0;
                        MaxLoadRight = runningRecord.MaxLoadRight ?? 0;
                        MaxLoadRatio = MaxLoadLeft / (MaxLoadLeft + MaxLoadRight);
                        // Balance is a signed left-minus-right figure split evenly around 50; e.g.
                        // 4 gives left 52.0, right 48.0, gap 4 and ratio 0.52, while -3 gives left
                        // 48.5 and right 51.5.
                        var rawSymmetry = runningRecord.Balance ?? 0;
                        SymmetryLeft = (float)Math.Round(50f + rawSymmetry / 2, 1);
                        SymmetryRight = (float)Math.Round(50f - rawSymmetry / 2, 1);
                        SymmetryGap = Math.Abs(rawSymmetry);
                        SymmetryRatio = SymmetryLeft / 100;
                        IsSymmetryRightBigger = rawSymmetry <= 0;
                        Consistency = runningRecord.Stability ?? 0;
                        ConsistencyLeft = runningRecord.StabilityLeft ?? 0;
                        ConsistencyRight = runningRecord.StabilityRight ?? 0;

                        // Materialises the record's locations into a list so they can be sorted,
                        // grouped and reused for GpsList after the query.
                        var locations = realm.Find<RunningRecord>(value.RunningRecordIndex).Locations.ToList();
                        // Locations without a distance are dropped, the rest are sorted and
                        // bucketed by whole kilometre (0 to 999 is group 0, 1000 to 1999 group 1),
                        // and only each bucket's first and last points are kept.
                        var groupedLocations = locations
                            .Where(runningLocation => runningLocation.Distance.HasValue)
                            .OrderBy(runningLocation => runningLocation.Distance)
                            .GroupBy(runningLocation => (int)(runningLocation.Distance / 1000))
                            .Select(groupedLocation => new { First = groupedLocation.First(), Last = groupedLocation.Last() })
                            .ToList();

                        // With one group or none, i.e. under a kilometre of located distance, a
                        // single split showing the overall pace is used instead.
                        if(groupedLocations.Count > 1)
                        {
                            RunningLocation beforeGroupedLocation = null;

                            foreach(var groupedLocation in groupedLocations)
                            {
                                var groupedPace = TimeSpan.Zero;

                                // The first split has no earlier point, so its pace is the last
                                // point's total time over its distance, measured from the start.
                                if(beforeGroupedLocation == null)
                                {
                                    // A null time or distance makes the lifted division null,
                                    // which maps to NaN and leaves the pace at zero.
                                    var groupedMetric = ((float?)groupedLocation.Last.TotalTime / groupedLocation.Last.Distance) ?? Double.NaN;

                                    if(!Double.IsNaN(groupedMetric))
                                    {
                                        // TimeSpan.FromSeconds throws beyond TimeSpan.MaxValue, so
                                        // huge quotients, including infinity from a zero distance,
                                        // keep a zero pace.
                                        if(!(groupedMetric > TimeSpan.MaxValue.TotalSeconds))
                                        {
                                            groupedPace = TimeSpan.FromSeconds(groupedMetric);
                                        }
                                    }
                                }
                                else
                                {
                                    // Later splits use the time and distance covered since the
                                    // previous group's last point, so each pace reflects only that
                                    // kilometre.
                                    var groupedTotalTime = groupedLocation.Last.TotalTime - beforeGroupedLocation.TotalTime ?? 0;
                                    var groupedDistance = (double)(groupedLocation.Last.Distance - beforeGroupedLocation.Distance);

                                    groupedPace = TimeSpan.FromSeconds(groupedTotalTime / groupedDistance);
                                }

                                // Positive when the split was faster than the overall pace,
                                // clamped to plus or minus 180 seconds.
                                var metricGap = Math.Min(180, Math.Max(-180, Pace.TotalSeconds - groupedPace.TotalSeconds));
                                // Maps the clamped gap onto 0.2 to 1.0 around a 0.6 midpoint; e.g.
                                // overall 330 s against split 300 s gives 0.6 + 30 * 0.4 / 180 =
                                // 0.667.
                                var barPercentage = (float)(0.6f + metricGap * 0.4 / 180.0);

                                // SplitIndex is the one-based kilometre of the group's first
                                // point, e.g. a first distance of 1003 gives split 2.
                                splitItems.Add(new SplitItemViewModel()
                                {
                                    SplitIndex = (int)(groupedLocation.First.Distance.Value / 1000) + 1,
                                    Pace = groupedPace,
                                    BarPercentage = barPercentage,
                                });

                                // Carries this group's last point forward as the baseline for the
                                // next split's differences.
                                beforeGroupedLocation = groupedLocation.Last;
                            }
                        }
                        else
                        {
                            splitItems.Add(new SplitItemViewModel()
                            {
                                SplitIndex = 1,
                                Pace = Pace,
                                BarPercentage = 0.6f,
                            });
                        }

                        // The bound ObservableCollection raises change events, so it is cleared
                        // and refilled on the UI thread from the list built in the background.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SplitItemList.Clear();
                            foreach(var splitItem in splitItems)
                            {
                                SplitItemList.Add(splitItem);
                            }
                        });

                        // Only points with both coordinates are kept; each becomes a Point with
                        // latitude as X and longitude as Y.
                        GpsList = locations.Where(location => location.Latitude != null && location.Longitude != null).Select(location => new Xamarin.Forms.Point(location.Latitude.Value, location.Longitude.Value)).ToList();
                    }
                }
            });
        }

        public override void Destroy()
        {
            
        }

        /// <summary>
        /// Writes the new title to Realm and the bound property, sends the record to the server,
        /// then stores the server's UpdatedTime before committing; any exception rolls back the
        /// write and restores the previous title.
        /// </summary>
        async void ChangeRunningTitle(object obj)
        {
            var param = this.NavigationParam;
            // Without a record index there is nothing to update, so the command does nothing and
            // IsBusy is left alone.
            if(param?.RunningRecordIndex != null)
            {
                this.IsBusy = true;
                var previousTitle = this.RunningTitle;
                using(var realm = Realm.GetInstance())
                {
                    using(var transaction = realm.BeginWrite())
                    {
                        try
                        {
                            var runningRecord = realm.Find<RunningRecord>(this.NavigationParam.RunningRecordIndex);
                            if(runningRecord != null)
                            {
                                // Reads the text through dynamic, so a parameter without
                                // NewRunningTitle.Text throws here and is handled by the rollback
                                // path.
                                runningRecord.Title = ((dynamic)obj).NewRunningTitle.Text;
                                this.RunningTitle = ((dynamic)obj).NewRunningTitle.Text;

                                var updatedRunningRecord = await this._http.UpdateRunningRecord(runningRecord, runningRecord.Index.Value);
                                runningRecord.UpdatedTime = updatedRunningRecord.UpdatedTime;
                            }
                            // Commits even when the record was not found, which then writes
                            // nothing.
                            transaction.Commit();
                        }
                        catch(Exception ex)
                        {
                            transaction.Rollback();
                            this.RunningTitle = previousTitle;
                        }
                    }
                }
                this.IsBusy = false;
            }
        }
        async void NavigateToBack()
        {
            await GoBackAsync();
        }
        /// <summary>
        /// The IsBusy check stops a second tap from opening another chart page while one navigation
        /// is still running.
        /// </summary>
        async void NavigateToChart(MetricChartType type)
        {
            if(!this.IsBusy)
            {
                var param = this.NavigationParam;
                if(param?.RunningRecordIndex != null)
                {
                    this.IsBusy = true;
                    var runningRecordIndex = this.NavigationParam.RunningRecordIndex;
                    // Passes the chart type and record index so the chart page can load the same
                    // record, opening with a slide-from-bottom transition.
                    var navigationParam = new NavigationParams.MetricChartNavigationParam()
                    {
                        Type = type,
                        RunningRecordIndex = (long)runningRecordIndex,
                        Transition = TransitionType.SlideFromBottom
                    };
                    await this.NavigateAsyncRelative(navigationParam, "MetricChartPage");
                    this.IsBusy = false;
                }
            }
        }
        /// <summary>
        /// Asks for confirmation, then requires a network connection before touching any data,
        /// because the server copy is removed before the local one.
        /// </summary>
        async void DeleteRunningRecord()
        {
            if(await this._dialogService.DisplayAlertAsync(AppResources.AlertMessageDeleteRunningRecordTitle, AppResources.AlertMessageDeleteRunningRecord, AppResources.AlertMessageDelete, AppResources.AlertMessageCancel))
            {
                if(!CrossConnectivity.Current.IsConnected)
                {
                    await this._dialogService.DisplayAlertAsync(AppResources.AlertMessageNetworkNotConnectedTitle, AppResources.AlertMessageNetworkNotConnectedContent, AppResources.AlertMessageNetworkNotConnectedOk);
                    return;
                }

                var param = this.NavigationParam;
                if(param?.RunningRecordIndex != null)
                {
                    this.IsBusy = true;
                    using(var realm = Realm.GetInstance())
                    {
                        using(var transaction = realm.BeginWrite())
                        {
                            var runningRecord = realm.Find<RunningRecord>(this.NavigationParam.RunningRecordIndex);
                            try
                            {
                                // Records that never got a server index are only removed locally.
                                if(runningRecord?.Index != null)
                                {
                                    await _http.RemoveRunningRecord(runningRecord.Index.Value);
                                }
                                // Local removal and commit follow the server call, so a failed
                                // server delete leaves the local record in place.
                                realm.Remove(runningRecord);
                                transaction.Commit();
                                this.NavigateToBack();
                            }
                            catch(Exception ex)
                            {
                                // The error alert is shown before the rollback, and IsBusy stays
                                // raised until both finish.
                                await this._dialogService.DisplayAlertAsync(AppResources.AlertMessageDeleteErrorOccuredTitle, AppResources.AlertMessageDeleteErrorOccuredContent, AppResources.AlertMessageDeleteErrorOccuredOk);
                                transaction.Rollback();
                            }
                        }
                    }
                    this.IsBusy = false;
                }
            }
        }
    }
}
