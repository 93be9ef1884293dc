/*
 * Builds the running-history list from Realm. Every RunningRecord becomes a card view model
 * holding its time, distance, duration, pace, title and type-0 location path. The cards are sorted
 * newest first and grouped by local year and month into GroupedHistoryList sections, latest month
 * first. The list is rebuilt on load on the main thread, whenever the page becomes active, and on
 * refresh, which first flushes and syncs through RealmSynchronizeSerivce when online. IsBusy keeps
 * rebuilds and detail navigation from overlapping, and IsEmptyList and IsListRefreshing drive the
 * view.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Valvadex.Core.Database;
using Valvadex.Core.Models;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Support;
using Valvadex.Support.Extensions;
using Valvadex.Core.UserControl;
using Valvadex.Core.UserControlViewModels;
using Prism.Commands;
using Prism.Navigation;
using Realms;
using Plugin.Connectivity;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
	public class HistoryPageViewModel : ViewModelBase<BaseNavigationParam>
	{
		private bool _isEmptyList;
		private bool _isListRefreshing;
		private ObservableCollection<GroupedHistoryList<RunningHistoryCardViewModel>> _groupedHistoryCollection;

		#region -- Public properties --
		public bool IsEmptyList
		{
			get => _isEmptyList;
			set => SetProperty(ref _isEmptyList, value);
		}

		public bool IsListRefreshing 
		{
			get => _isListRefreshing;
			set => SetProperty(ref _isListRefreshing, value);
		}

		public ObservableCollection<GroupedHistoryList<RunningHistoryCardViewModel>> GroupedHistoryCollection
		{
			get => _groupedHistoryCollection;
			set => SetProperty(ref _groupedHistoryCollection, value);
		}
		#endregion

		#region -- Public command properties --
		public DelegateCommand<object> NavigateToDetailHistoryPageCommand { get; private set; }
		public DelegateCommand RefreshHistoryListCommand { get; private set; }
		#endregion

		public HistoryPageViewModel(INavigationService navigationService)
			: base(navigationService)
		{
			// 初期化
			NavigateToDetailHistoryPageCommand = new DelegateCommand<object>(NavigateToDetailHistoryPage);
			RefreshHistoryListCommand = new DelegateCommand(RefreshHistoryList);
			GroupedHistoryCollection = new ObservableCollection<GroupedHistoryList<RunningHistoryCardViewModel>>();
			IsActiveChanged += OnIsActiveChanged;
			IsEmptyList = true;
			IsListRefreshing = false;
		}

		#region -- Private helpers --
		private void OnIsActiveChanged(object sender, EventArgs eventArgs)
		{
			// Skips the reload while a load or a detail navigation holds IsBusy.
			if (IsActive && !IsBusy)
				LoadGroupedHistoryList();
		}

		private void LoadGroupedHistoryList()
		{
			// Returns silently when busy, so a refresh that arrives during another load does not
			// rebuild the list.
			if (IsBusy)
				return;
			try
			{
				IsBusy = true;
				IsListRefreshing = true;
				using (Realm realm = Realm.GetInstance())
				{
					// Records are loaded into memory before sorting; each card then queries its
					// own locations from the same open realm.
					var groupedHistoryList =
						realm.All<RunningRecord>().ToList()
							.OrderByDescending(record => record.RegisteredTime)
						.Select(runningRecord =>
						{
							var historyListVmodel = new RunningHistoryCardViewModel();

							historyListVmodel.StartDateTime = runningRecord.RegisteredTime.FromPosixMill().ToLocalTime();
							// The stored distance is divided by 1000, e.g. 5230 becomes 5.23; a
							// null distance gives 0.
							historyListVmodel.Distance = (runningRecord.Distance / 1000) ?? 0f;
							// TotalTime is read as milliseconds and Pace as seconds; a null in
							// either becomes a zero TimeSpan.
							historyListVmodel.Duration = TimeSpan.FromMilliseconds(runningRecord.TotalTime ?? 0);
							historyListVmodel.Pace = TimeSpan.FromSeconds(runningRecord.Pace ?? 0);
							historyListVmodel.RunningTitle = runningRecord.Title;
							historyListVmodel.RunningRecordIndex = runningRecord.LocalIndex;
							// Takes only this record's locations with Type 0, using latitude as X
							// and longitude as Y, with null coordinates becoming 0.
							historyListVmodel.PathCollection = new ObservableCollection<Xamarin.Forms.Point>(
								realm.All<RunningLocation>()
									.Where(location =>
										location.RunningRecord == runningRecord
											&& location.Type == 0)
									.ToList()
									.Select(location => new Xamarin.Forms.Point(location.Latitude ?? 0, location.Longitude ?? 0))
							);
							return historyListVmodel;
						})
						.ToList()
							.GroupBy(runningRecord => runningRecord.StartDateTime.ToLocalTime().ToString("yyyy/MM")) // Group the records.
							.OrderByDescending(monthRecords => monthRecords.Key) // Sort the records (by name of Month)
						.Select(monthRecords => new GroupedHistoryList<RunningHistoryCardViewModel>(monthRecords.AsEnumerable())
						{
							Year = monthRecords.First().StartDateTime.ToLocalTime().ToString("yyyy"),
							Month = monthRecords.First().StartDateTime.ToLocalTime().ToString("MMMM")
						});

					// The group key is a zero-padded year and month, so descending string order
					// matches calendar order. The sections are built lazily as this loop
					// enumerates, and the bound collection is refilled in place rather than
					// replaced.
					GroupedHistoryCollection.Clear();
					foreach (var monthRecords in groupedHistoryList)
					{
						GroupedHistoryCollection.Add(monthRecords);
					}
				}
				// Set only after a successful rebuild; if an exception occurs, the previous value
				// stays.
				IsEmptyList = GroupedHistoryCollection.Count == 0;
				IsListRefreshing = false;
			}
			catch
			{ }
			finally
			{
				// Exceptions in the rebuild are swallowed, and both flags are reset here so later
				// loads are not blocked.
				IsListRefreshing = false;
				IsBusy = false;
			}
		}


		private async void RefreshHistoryList()
		{
			// Syncs only when the connectivity plugin reports a connection; offline, the page just
			// reloads local data.
			if (CrossConnectivity.Current.IsConnected)
			{
				await RealmSynchronizeSerivce.GetInstance().Flush();
				await RealmSynchronizeSerivce.GetInstance().Sync();
			}
			LoadGroupedHistoryList();
		}

		private async void NavigateToDetailHistoryPage(object item)
		{
			if (IsBusy)
				return;

			IsBusy = true;
			// The tapped item is read by reflection, so any object with a RunningRecordIndex
			// property works, and a value that is not a long yields a null index.
			var propertyInfo = item.GetType().GetProperty("RunningRecordIndex");
			var navigatePrm = new DetailHistoryNavigationParam() {
				RunningRecordIndex = propertyInfo.GetValue(item) as long?,
				Transition = TransitionType.SlideFromRight
			};
			await NavigateAsyncRelative(navigatePrm, new string[] { "DetailHistoryPage" });
			IsBusy = false;
		}

		
		protected override Task LoadDataAsync(BaseNavigationParam param)
		{
			var completion = new TaskCompletionSource<bool>();
			// The rebuild changes the bound collection, so it is posted to the main thread; the
			// returned task completes after it has run.
			Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
			{
				LoadGroupedHistoryList();
				completion.SetResult(true);
			});
			return completion.Task;
		}

		public override void Destroy()
		{
			// Unsubscribes so the page's activation no longer triggers reloads after it is
			// destroyed.
			IsActiveChanged -= OnIsActiveChanged;
		}
		#endregion
	}
}
