/*
 * Keeps the history tab's grouped list of runs in step with the RunningRecord objects stored in
 * Realm. Realm change notifications feed a subject that is throttled to 0.5 s and then reloads on
 * the main thread. LoadLocalData compares the indices shown on screen with those in the database,
 * removing stale cards and adding or updating the rest. The synchronizer's state drives
 * IsRefreshing while the tab is active, and RefreshCommand starts a sync. Activating the tab
 * reloads the list, and fully rebuilds it if the metric setting has changed. Subscriptions and the
 * long-lived realm are released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Valvadex.Core.Models.Domains;
using Valvadex.Models.History;
using Valvadex.Services.Database;
using Valvadex.Services.Database.Enum;
using Valvadex.Support.Extensions;
using Valvadex.UIComponentsViewModels;
using nexus.core;
using Prism;
using Prism.Mvvm;
using Realms;
using Xamarin.Essentials;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Linq;

using System.Reactive.Disposables;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class HistoryTabPageViewModel : BindableBase, IActiveAware, INavigatingAware, IDisposable
    {
        #region Properties
        private readonly INavigationService _navigationService;
        private readonly RealmSynchronizer _synchronizer;

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

		/// <summary>
		/// Computed on each read. The CollectionChanged handler in the constructor raises its
		/// change notification so bindings re-query it.
		/// </summary>
		public bool IsEmptyList
		{
			get 
			{ 
                return HistoryGroupCollection == null ? true : HistoryGroupCollection?.Count == 1;
			}
		}
		private bool _isRefreshing;

        public HistoryGroupCollection HistoryGroupCollection { get; }

        public int TotalRuns => 0;

		

		public double Distance => 0;

		public bool IsActive
		{
			get => _isActive;
			set
			{
				// SetProperty calls OnActive only when the value actually changes, so setting the
				// same value twice does nothing.
				SetProperty(ref _isActive, value, OnActive);

            }
		}
        private bool _isActive;
        #endregion

        #region Commands
        public DelegateCommand<object> NavigateToRunningDetailInfoPageCommand { get; set; }
        public DelegateCommand RefreshCommand { get; set; }
        #endregion Commands

        #region Private
        /// <summary>
        /// The unit setting the current cards were built with. OnActive compares it to the live
        /// preference to decide whether to rebuild.
        /// </summary>
        private bool _oldIsMetric;
        private bool _isOnNavigating = false;
        /// <summary>
        /// Kept open for the view model's lifetime because the RunningRecord notification
        /// subscription is made on its results. It is disposed in Dispose.
        /// </summary>
        Realm realm = null;

        readonly CompositeDisposable _disposeWith = new CompositeDisposable();
        readonly Subject<bool> _repaintSubject;
        #endregion
        public HistoryTabPageViewModel(INavigationService navigationService, RealmSynchronizer synchronizer)
        {
            _navigationService = navigationService;
            _synchronizer = synchronizer;
            _oldIsMetric = Valvadex.Services.Preferences.PreferencesHelper.IsMetric;
            HistoryGroupCollection = new HistoryGroupCollection();
            HistoryGroupCollection.CollectionChanged += (sender, args) =>
            {
                RaisePropertyChanged("IsEmptyList");
            };
            NavigateToRunningDetailInfoPageCommand = new DelegateCommand<object>(NavigateToRunningDetailInfoPage);
            RefreshCommand = new DelegateCommand(Refresh);

            _repaintSubject = new Subject<bool>().DisposeWith(_disposeWith);

            // A burst of database changes within 0.5 s collapses into one reload after the burst.
            // Throttle emits off the UI thread, hence the main-thread dispatch.
            _repaintSubject.Throttle(TimeSpan.FromSeconds(0.5)).Subscribe(b =>
            {
                MainThread.BeginInvokeOnMainThread(LoadLocalData);
            });

            // Shows the spinner only while this tab is active and a sync is running. Any other
            // state, or an inactive tab, turns it off.
            _synchronizer.StateSubject.Subscribe(state =>
            {
                if (IsActive && state == SyncState.Synchronizing)
                {
                    IsRefreshing = true;
                }
                else
                {
                    IsRefreshing = false;
                }
            }).DisposeWith(_disposeWith);

            realm = Realm.GetInstance();

            realm.All<RunningRecord>().SubscribeForNotifications((sender, changes, error) =>
            {
                _repaintSubject.OnNext(true);
            }).DisposeWith(_disposeWith);
        }

        private async void Refresh()
        {
            await _synchronizer.StartSynchronization();
        }

        private void LoadLocalData()
        {
            // Distinct record indices currently shown, flattened across all groups.
            var runningCollection = HistoryGroupCollection.SelectMany(group => group).Select(model => model.RunningRecordIndex).Distinct().ToList();
            List<long> removeIndex = null;
            List<HistoryListItemCardViewModel> updateHistory = null;
            // it will be called overly when user records running data
            using (var realm = Realm.GetInstance())
            {
                // Example: shown {1,2,3} and stored {2,3,4} give removeIndex {1}, while
                // updateHistory holds cards for 2, 3 and 4. Ordering has no effect on Except.
                var currentLocalIndex = realm.All<RunningRecord>().ToList().OrderByDescending(record => record.RegisteredTime).Select(record => record.LocalIndex);
                removeIndex = runningCollection.Except(currentLocalIndex).ToList();

                // Records are materialized with ToList before sorting, so the newest-first
                // ordering by RegisteredTime happens in memory.
                updateHistory = realm.All<RunningRecord>().ToList().OrderByDescending(record => record.RegisteredTime).ToList().Select(runningRecord =>
                {
                    // RegisteredTime is read as POSIX milliseconds and shown in local time.
                    // Missing distance, time and pace become zero. Pace becomes TimeSpan.MaxValue
                    // when its seconds reach MaxValue's TotalSeconds, keeping FromSeconds in
                    // range. The path holds only this record's GPS points that have both
                    // coordinates, with latitude as X and longitude as Y.
                    var runningListItemCardViewModel = new HistoryListItemCardViewModel
                    {
                        StartDateTime = DateTimeExtension.FromPosixMill(runningRecord.RegisteredTime).ToLocalTime(),
                        Distance = runningRecord.Distance.GetValueOrDefault(),
                        Duration = TimeSpan.FromMilliseconds(runningRecord.TotalTime.GetValueOrDefault()),
                        Pace = TimeSpan.MaxValue.TotalSeconds > runningRecord.Pace.GetValueOrDefault() ? TimeSpan.FromSeconds(runningRecord.Pace.GetValueOrDefault()) : TimeSpan.MaxValue,
                        RunningTitle = runningRecord.Title,
                        RunningRecordIndex = runningRecord.LocalIndex,
                        IsLoaded = runningRecord.Loaded,
                        PathCollection = new System.Collections.ObjectModel.ObservableCollection<Point>(realm.All<RunningLocation>()
                                .Where(location => location.RunningRecord == runningRecord && location.Type == RunningLocation.LocationType.Gps && location.Latitude != null && location.Longitude != null)
                                .ToList().Select(
                                    location =>
                                    new Point(
                                    (double)location.Latitude.GetValueOrDefault(),
                                    (double)location.Longitude.GetValueOrDefault()))),
                    };
                    return runningListItemCardViewModel;
                }).ToList();
            }


            // Cards hold only copied values, so they stay usable after the realm above is closed.
            // Each queued lambda captures its own loop variable, and removals are queued before
            // additions.
            foreach (var removingIndex in removeIndex)
            {
                MainThread.BeginInvokeOnMainThread(() => {
                    HistoryGroupCollection.RemoveRecord(removingIndex);
                });
            }
            foreach (var runningRecord in updateHistory)
            {
                MainThread.BeginInvokeOnMainThread(() => {
                    HistoryGroupCollection.AddOrUpdateRecord(runningRecord);
                });
            }
        }

        #region Property changed events
        public event EventHandler IsActiveChanged;
		#endregion

		/// <summary>
		/// Raises IsActiveChanged on every change. On activation it reloads and syncs IsRefreshing
		/// with the current sync state. If the metric setting changed since the last build, it
		/// clears and rebuilds every card under a loading dialog and records the new setting.
		/// </summary>
		private async void OnActive()
        {
            IsActiveChanged?.Invoke(this, EventArgs.Empty);

            if (IsActive)
            {
                LoadLocalData();
                IsRefreshing = _synchronizer.State == SyncState.Synchronizing;

                if (_oldIsMetric != Valvadex.Services.Preferences.PreferencesHelper.IsMetric)
                {
                    using (UserDialogs.Instance.Loading(""))
                    {
                        HistoryGroupCollection.ClearRecords();
                        LoadLocalData();
                        RaisePropertyChanged("IsEmptyList");
                        _oldIsMetric = Valvadex.Services.Preferences.PreferencesHelper.IsMetric;
                    }
                }
            }
            else
            {
                IsRefreshing = false;
            }
        }
        /// <summary>
        /// Reads IsLoaded and RunningRecordIndex by reflection, so any item with those property
        /// names works. Only an explicit false for IsLoaded blocks navigation; a null value
        /// proceeds.
        /// </summary>
        private async void NavigateToRunningDetailInfoPage(object item)
        {
            if (_isOnNavigating)
                return;
            _isOnNavigating = true;

            PropertyInfo loadedProperty = item.GetType().GetProperty("IsLoaded");
            bool? loaded = loadedProperty.GetValue(item) as bool?;
            if(loaded == false)
            {
                _isOnNavigating = false;
                return;
            }

            using (UserDialogs.Instance.Loading(""))
            {
                PropertyInfo recordIndexProperty = item.GetType().GetProperty("RunningRecordIndex");
                long? runningRecordIndex = recordIndexProperty.GetValue(item) as long?;
                var navigationParameter = new NavigationParameters 
                { 
                    { "RunningRecordIndex", runningRecordIndex } 
                };
                // The record index is passed under the "RunningRecordIndex" key, and the loading
                // dialog stays up until navigation completes.
                var result = await _navigationService.NavigateAsync("RunningDetailInfoPage", navigationParameter);
                if (!result.Success)
                {

                }
            }
            _isOnNavigating = false;
        }

        public async void OnNavigatingTo(INavigationParameters parameters)
        {
            LoadLocalData();
        }

        /// <summary>
        /// Closes the long-lived realm and disposes the collected subscriptions and the repaint
        /// subject.
        /// </summary>
        public void Dispose()
        {
            this.realm?.Dispose();
            this._disposeWith?.Dispose();
        }
    }
}
