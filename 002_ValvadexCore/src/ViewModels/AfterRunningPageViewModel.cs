/*
 * Shows a just-finished run so the user can keep it or throw it away. LoadDataAsync gets the index
 * of a temporary run record from the navigation parameter. On a background thread it reads that
 * record from Realm and fills the bound summary: duration, start time, distance, indoor flag, a
 * generated title, pace and the GPS path. Saving turns the temporary record into a running record
 * with the possibly edited title and type, clears the temporary data and switches to the history
 * tab. Discarding asks first, clears the same data and switches to the running tab. Destroy clears
 * temporary data too, so it does not outlive this page.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.Models.Exception;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Valvadex.Support.Extensions;
using Valvadex.Services.Database;
using Valvadex.Core.UserControl;
using Plugin.Connectivity;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Valvadex.Core.Services.Http.HttpManager;

namespace Valvadex.Core.ViewModels
{

    public class AfterRunningPageViewModel : ViewModelBase<AfterRunningNavigationParam>
    {

        /// <summary>
        /// Dialog service 
        /// </summary>
        private readonly IPageDialogService _dialogService;

        #region Binding Properties

        // Start Date; e.g April 19, 10 : 05 PM
        private string _startDateTimeString;

        /// <summary>
        /// Built in LoadDataAsync from the month name and day, a localized postfix, four spaces,
        /// then the local time in 12-hour form with AM/PM.
        /// </summary>
        public string StartDateTimeString
        {
            get { return _startDateTimeString; }
            set { SetProperty(ref this._startDateTimeString, value); }
        }

        // Start Date
        private DateTime _startDateTime;

        /// <summary>
        /// The local time of the record's RegisteredTime, which is read as POSIX milliseconds.
        /// </summary>
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set { SetProperty(ref this._startDateTime, value); }
        }

        // Running Title
        private string _runningTitle;

        public string RunningTitle
        {
            get { return _runningTitle; }
            set { SetProperty(ref this._runningTitle, value); }
        }

        // StopWatchViewMode(Time)
        private TimeSpan _duration;

        /// <summary>
        /// Comes from the record's RecordingTime in milliseconds; a null value gives zero.
        /// </summary>
        public TimeSpan Duration
        {
            get { return this._duration; }
            set { SetProperty(ref this._duration, value); }
        }

        // StopWatchViewModel(Pace)
        private TimeSpan _pace;

        public TimeSpan Pace
        {
            get { return this._pace; }
            set { SetProperty(ref this._pace, value); }
        }

        // StopWatchViewMode(Distance);
        private double _distance;

        public double Distance
        {
            get { return this._distance; }
            set { SetProperty(ref this._distance, value); }
        }

        // Start Type
        private int _isOutdoor;  // Indoor: 0, Outdoor: 1

        /// <summary>
        /// Copied from the record's Indoor value and written back as a byte when the run is saved.
        /// </summary>
        public int IsOutdoor
        {
            get { return this._isOutdoor; }
            set { SetProperty(ref this._isOutdoor, value); }
        }

        // TempRunningRecord Location Collection
        private ObservableCollection<Point> _pathCollection;

        /// <summary>
        /// The setter moves the CollectionChanged handler from the old collection to the new one.
        /// Only the current collection raises notifications, and a replaced collection is left
        /// unsubscribed.
        /// </summary>
        public ObservableCollection<Point> PathCollection
        {
            get { return this._pathCollection; }
            set
            {
                if (_pathCollection != null)
                {
                    _pathCollection.CollectionChanged -= PathCollectionOnCollectionChanged;
                }

                SetProperty(ref _pathCollection, value);

                if (_pathCollection != null)
                {
                    _pathCollection.CollectionChanged += PathCollectionOnCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Re-raises PathCollection on any change to its items, so bindings that only listen for
        /// property changes also refresh.
        /// </summary>
        private void PathCollectionOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            RaisePropertyChanged(nameof(PathCollection));
        }

        /// <summary>
        /// Save Command
        /// </summary>
        public DelegateCommand SaveRunningRecordCommand { get; set; }

        /// <summary>
        /// Discard Command
        /// </summary>
        public DelegateCommand DiscardRunningRecordCommand { get; set; }

        #endregion

        #region Background Task

        // Temp Running Record's Index
        private long _tempRunningRecordIndex = -1;

        #endregion

        public AfterRunningPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            // Setting dialog
            _dialogService = dialogService;

            // Binding Properties
            SaveRunningRecordCommand = new DelegateCommand(SaveRunningRecord);
            DiscardRunningRecordCommand = new DelegateCommand(DiscardRunningRecord);
        }

        /// <summary>
        /// Save Command Handle
        /// </summary>
        private async void SaveRunningRecord()
        {
            // The guard is set before the background write, so a second tap during saving is
            // ignored.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;


            // The Realm write runs on a background thread with its own instance. It looks up the
            // temporary record by the key stored in LoadDataAsync, copies it with the current
            // title and type, then clears the temporary data.
            await Task.Run(() =>
            {
                using (var realm = Realm.GetInstance())
                {

                    // Get Current Running Info
                    TempRunningRecord currentTempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);
      

                    // Add Running Record
                    realm.AddRunningRecord(currentTempRunningRecord, RunningTitle, (byte)IsOutdoor);

                    // Delete current temp data
                    realm.ClearTempRunning();
                }
            });

            

            // Task.Run is awaited, so the history tab opens only after the record is written and
            // the temporary data cleared.
            await NavigateAsyncTabbedPage(new BaseNavigationParam { Transition = TransitionType.SlideFromBottom }, "HistoryPage");

            IsBusy = false;
        }
        /// <summary>
        /// IsBusy is raised before the confirmation dialog, so other commands are blocked while it
        /// is open. It is reset when the user cancels.
        /// </summary>
        private async void DiscardRunningRecord()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            if (!await _dialogService.DisplayAlertAsync(AppResources.AlertMessageDeleteRunningRecordTitle, AppResources.AlertMessageDeleteRunningRecord, AppResources.AlertMessageDelete, AppResources.AlertMessageCancel))
            {
                IsBusy = false;
                return;
            }

            // Delete current temp data
            await Task.Run(() =>
            {
                using (var realm = Realm.GetInstance())
                {
                    realm.ClearTempRunning();
                }
            });

            // Returns to the running tab once the temporary data has been cleared.
            await NavigateAsyncTabbedPage(new BaseNavigationParam { Transition = TransitionType.SlideFromBottom }, "RunningPage");
            IsBusy = false;
        }

        /// <summary>
        /// Does anything only when given an AfterRunningNavigationParam; any other parameter leaves
        /// every property at its default.
        /// </summary>
        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                if (param is AfterRunningNavigationParam afterRunningParam)
                {
                    // Set current Temp Running Record's Index
                    _tempRunningRecordIndex = afterRunningParam.TempRunningRecordIndex;

                    // Update viewmodel data
                    using (var realm = Realm.GetInstance())
                    {
                        // Get current temp running record
                        TempRunningRecord currentTempRunningRecord = realm.Find<TempRunningRecord>(_tempRunningRecordIndex);

                        // Timer & StopwatchViewModel
                        Duration = TimeSpan.FromMilliseconds((currentTempRunningRecord.RecordingTime ?? 0));
                        StartDateTime = currentTempRunningRecord.RegisteredTime.FromPosixMill().ToLocalTime();
                        // The stored distance is divided by 1000, so 5230 becomes 5.23. A null
                        // distance gives 0, which feeds the zero case in the pace calculation
                        // below.
                        Distance = (currentTempRunningRecord.Distance ?? 0) / 1000.0f;

                        // Running Title
                        StartDateTimeString = $"{StartDateTime.ToLocalTime().ToString("MMMM d")}{AppResources.UnitDatePostfix}{StartDateTime.ToLocalTime().ToString("    h:mmtt")}";
                        IsOutdoor = currentTempRunningRecord.Indoor;
                    }

                    // Set Running Title
                    int startHour = StartDateTime.Hour;
                    // The title is chosen by the local start hour: 5 to 10 is morning, 11 to 18 is
                    // afternoon, anything else is night. A run starting at 19:30 on a Friday
                    // becomes "Friday Night Run". The weekday is always in English because of the
                    // en-US culture.
                    if (5 <= startHour && startHour <  11)
                    {
                        RunningTitle = $"{StartDateTime.ToString("dddd", new CultureInfo("en-US"))} Morninig Run";
                    }
                    else if (11 <= startHour && startHour < 19)
                    {
                        RunningTitle = $"{StartDateTime.ToString("dddd", new CultureInfo("en-US"))} Afternoon Run";
                    }
                    else
                    {
                        RunningTitle = $"{StartDateTime.ToString("dddd", new CultureInfo("en-US"))} Night Run";
                    }

                    // Pace
                    var paceSeconds = Duration.TotalSeconds / Distance;
                    // Pace is seconds per unit of Distance, so 1800 s over 5.0 gives 360 s (6:00).
                    // Zero over zero gives NaN and a positive duration over zero gives infinity,
                    // which is above TimeSpan.MaxValue.TotalSeconds. Both cases become
                    // TimeSpan.Zero instead of making TimeSpan.FromSeconds throw.
                    Pace = double.IsNaN(paceSeconds) || TimeSpan.MaxValue.TotalSeconds < paceSeconds ? TimeSpan.Zero : TimeSpan.FromSeconds(paceSeconds);

                    // Location(Latitude, Longitude)
                    using(var realm = Realm.GetInstance())
                    {
                        // Keeps only locations that have both coordinates and Type 0, ordered by
                        // Index. ToList runs the Realm query before each location is projected to
                        // a Point with latitude as X and longitude as Y.
                        var path = realm.Find<TempRunningRecord>(_tempRunningRecordIndex).Locations.Where(tempLocation => tempLocation.Latitude != null && tempLocation.Longitude != null && tempLocation.Type == 0).OrderBy(tempLocation => tempLocation.Index).ToList().Select(location => new Point(location.Latitude.Value, location.Longitude.Value));
                        // One point cannot form a line, so fewer than two points give an empty
                        // collection.
                        if (path.Count() > 1)
                        {
                            PathCollection = new ObservableCollection<Point>(path);
                        }
                        else
                        {
                            PathCollection = new ObservableCollection<Point>();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Being async void, this does not hold up page teardown while the clear runs. The clear
        /// also happens after a save or discard, which have already cleared the same data.
        /// </summary>
        public override async void Destroy()
        {
            await Task.Run(() =>
            {
                using (var realm = Realm.GetInstance())
                {
                    // Delete current temp data
                    realm.ClearTempRunning();
                }
            });
        }
    }
}
