/*
 * View model for the page shown after a run, where the user saves, discards or renames the
 * temporary run record identified by TempRunningIndex. OnNavigatedTo loads that TempRunningRecord
 * and its path points from Realm into a HistoryListItemCardViewModel, deriving a title from the
 * local start hour and a pace per kilometre. Save passes the record, the title and IsOutdoor to
 * AddRunningRecord and then deletes the temporary record on a background task; Delete removes it
 * after confirmation. The _isBusy flag keeps loading, saving and deleting from overlapping.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Valvadex.Core.Models.Domains;
using Valvadex.Support.Extensions;
using Valvadex.Services.Database;
using Valvadex.Services.HealthKit;
using Valvadex.TextResources;
using Valvadex.UIComponentsViewModels;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;

using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class SaveRunningPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _dialogService;
        private readonly IUserDialogs _userDialog;
        private readonly IHealthKitService _healthKitService;


        private bool _isUnsaved;
        private HistoryListItemCardViewModel _historyCardViewModal;

        public bool IsUnsaved
        {
            set => SetProperty(ref _isUnsaved, value);
            get => _isUnsaved;
        }

        public HistoryListItemCardViewModel HistoryCardViewModal
        {
            set => SetProperty(ref _historyCardViewModal, value);
            get => _historyCardViewModal;
        }

        public DelegateCommand SaveCommand { set; get; }
        public DelegateCommand DeleteCommand { set; get; }
        public DelegateCommand EditCommand { set; get; }

        /// <summary>
        /// Filled from the record's Indoor field and passed to AddRunningRecord cast to byte.
        /// </summary>
        public int IsOutdoor { set; get; }
        public long TempRunningIndex { set; get; }
        /// <summary>
        /// Set through MessagingCenter by the prompt popup opened in Edit. OnNavigatedTo compares
        /// it with TempRunningIndex.
        /// </summary>
        public long? PopUpRunningIndex { set; get; }

        private bool _isBusy = false;
        public SaveRunningPageViewModel(INavigationService navigationService,
                                        IPageDialogService dialogService,
                                        IUserDialogs userDialog,
                                        IHealthKitService healthKitService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _userDialog = userDialog;
            _healthKitService = healthKitService;

            HistoryCardViewModal = new HistoryListItemCardViewModel();

            SaveCommand = new DelegateCommand(Save);
            DeleteCommand = new DelegateCommand(Delete);
            EditCommand = new DelegateCommand(Edit);
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            _isBusy = true;
            HistoryCardViewModal.IsLoaded = false;
            // Reloading is skipped when the popup reported the same index, so a title edited there
            // is not overwritten by the generated title. On the first visit PopUpRunningIndex is
            // null, so the load always runs.
            if (TempRunningIndex != PopUpRunningIndex)
            {
                // A missing or non-bool "unsaved" parameter counts as unsaved.
                if (parameters["unsaved"] is bool flag)
                {
                    IsUnsaved = flag;
                }
                else
                {
                    IsUnsaved = true;
                }

                // Without a long "recordIndex", the previous index is kept; it starts at 0.
                if (parameters["recordIndex"] is long temp)
                {
                    TempRunningIndex = temp;
                }

                // Create HistoryCardViewModal Base
                if (TempRunningIndex >= 0)
                {
                    using (var realm = Realm.GetInstance())
                    {
                        var realmTempRunningRecord = realm.Find<TempRunningRecord>(TempRunningIndex);
                        if (realmTempRunningRecord != null)
                        {
                            HistoryCardViewModal.StartDateTime = realmTempRunningRecord.RegisteredTime.FromPosixMill().ToLocalTime();
                            HistoryCardViewModal.Distance = realmTempRunningRecord.Distance ?? 0;
                            HistoryCardViewModal.Duration = TimeSpan.FromMilliseconds(realmTempRunningRecord.RecordingTime ?? 0);
                            // ToList runs the Realm query before Select, so the Point projection
                            // happens in memory. Latitude becomes X and longitude Y, with missing
                            // coordinates as 0.
                            HistoryCardViewModal.PathCollection = new ObservableCollection<Point>(
                                realm.All<TempRunningLocation>()
                                .Where(location => (location.RunningRecord == realmTempRunningRecord) && (location.Type == (int)(RunningLocType.Path)))
                                .ToList()
                                .Select(location => new Point(location.Latitude ?? 0, location.Longitude ?? 0)));

                            // Start hours 5 to 10 give "Morning", 11 to 18 give "Afternoon", and
                            // 19 to 4 give "Night". The weekday is always English. Example: a run
                            // starting at 07:30 on a Monday becomes "Monday Morning Run".
                            var startHour = HistoryCardViewModal.StartDateTime.Hour;
                            if (5 <= startHour && startHour < 11)
                            {
                                HistoryCardViewModal.RunningTitle = HistoryCardViewModal.StartDateTime.ToString("dddd", new CultureInfo("en-US")) + " Morning Run";
                            }
                            else if (11 <= startHour && startHour < 19)
                            {
                                HistoryCardViewModal.RunningTitle = HistoryCardViewModal.StartDateTime.ToString("dddd", new CultureInfo("en-US")) + " Afternoon Run";
                            }
                            else
                            {
                                HistoryCardViewModal.RunningTitle = HistoryCardViewModal.StartDateTime.ToString("dddd", new CultureInfo("en-US")) + " Night Run";
                            }

                            // Pace is seconds per 1000 distance units. Example: 1800 s over 5000
                            // gives 1800 / 5 = 360 s, i.e. 6:00. A zero distance gives infinity,
                            // or NaN if the duration is also zero, and both fall back to
                            // TimeSpan.Zero.
                            var pace = HistoryCardViewModal.Duration.TotalSeconds / (HistoryCardViewModal.Distance / 1000);
                            HistoryCardViewModal.Pace = (!double.IsNaN(pace) && TimeSpan.MaxValue.TotalSeconds >= pace) ? TimeSpan.FromSeconds(pace) : TimeSpan.Zero;
                            IsOutdoor = realmTempRunningRecord.Indoor;
                        }
                    }
                }
            }

            // Set even when the record was not found or the reload was skipped, so the card never
            // stays in its loading state.
            HistoryCardViewModal.IsLoaded = true;
            _isBusy = false;
        }

        private async void Save()
        {
            if (_isBusy) return;
            _isBusy = true;

            using (UserDialogs.Instance.Loading())
            {
                try
                {
                    // The Realm work runs on a thread-pool thread with its own Realm instance,
                    // opened and disposed there.
                    await Task.Run(async () =>
                    {
                        using (var realm = await Realm.GetInstanceAsync())
                        {
                            var runningSigleRecord = realm.Find<TempRunningRecord>(TempRunningIndex);
                            realm.AddRunningRecord(runningSigleRecord, HistoryCardViewModal.RunningTitle, (byte)IsOutdoor);
                            realm.DeleteTempRecord(TempRunningIndex);
                        }
                    });
                }
                catch (Exception e)
                {
                    // The exception message is shown and the page stays open with _isBusy cleared,
                    // so the user can retry.
                    await _dialogService.DisplayAlertAsync(null, e.Message, TextResource.Common_DialogClose);
                    _isBusy = false;
                    return;
                }
                var param = new NavigationParameters();
                // Tells the page being returned to which tab to select.
                param.Add("SelectTab", "HistoryTabPage");
                await _navigationService.GoBackAsync(param, useModalNavigation : true);
            }

            _isBusy = false;
        }

        private async void Delete()
        {
            if (_isBusy) return;
            _isBusy = true;

            var result = await _dialogService.DisplayAlertAsync(
                TextResource.Common_DialogDeleteRunningRecordTitle,
                TextResource.Common_DialogDeleteRunningRecordContent,
                TextResource.Common_Delete,
                TextResource.Common_Cancel
            );

            // Cancelling the confirmation clears _isBusy and leaves the record untouched.
            if (!result)
            {
                _isBusy = false;
                return;
            }


            using (UserDialogs.Instance.Loading())
            {
                await Task.Run(async () =>
                {
                    using (var realm = await Realm.GetInstanceAsync())
                    {
                        realm.DeleteTempRecord(TempRunningIndex);
                    }
                });
                await _navigationService.GoBackAsync(useModalNavigation : true);
            }

            _isBusy = false;
        }
        /// <summary>
        /// Opens PromptPopupPage with the current title, the record index and isUpdate set to
        /// false. The subscriptions are added only after a successful navigation, and they receive
        /// the new title and the index the popup reports back.
        /// </summary>
        private async void Edit()
        {
            var currentText = HistoryCardViewModal.RunningTitle;
            var navigationParam = new NavigationParameters();
            navigationParam.Add("RunningTitle", currentText);
            navigationParam.Add("RunningRecordIndex", TempRunningIndex);
            navigationParam.Add("isUpdate", false);
            var result = await _navigationService.NavigateAsync("PromptPopupPage", navigationParam);

            if (!result.Success) return;

            MessagingCenter.Subscribe<PromptPopupPageViewModel, string>(this, "RunningTitle", (sender, arg) =>
            {
                HistoryCardViewModal.RunningTitle = arg;
            });
            MessagingCenter.Subscribe<PromptPopupPageViewModel, long?>(this, "RunningRecordIndex", (sender, arg) =>
            {
                PopUpRunningIndex = arg;
            });
        }
    }
}
