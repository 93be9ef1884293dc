/*
 * Hosts the root tab page and drives background work around it: it watches locally stored running
 * records that are not yet uploaded and starts the synchronizer when new ones appear. On each
 * arrival it pushes the device country and refreshes notices when online, starts a sync, and then
 * opens either the newest notice or the tutorial. The notice takes precedence, so the tutorial
 * waits for a later arrival. Dispose releases the Realm and the subscription opened in the
 * constructor.
 */
using Realms;
using System;
using BranoLia.Bean.Request;
using System.Linq;
using Prism.Navigation;
using System.Threading.Tasks;
using Prism.Mvvm;
using Valvadex.Services.Database;
using Acr.UserDialogs;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Valvadex.Core.Models.Domains;
using Xamarin.Essentials;
using BranoLia;
using Valvadex.Helpers;

namespace Valvadex.ViewModels
{
    public class RootTabbedPageViewModel : BindableBase, INavigatedAware, IDisposable
    {
        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;
        private readonly RealmSynchronizer _synchronizer;
        private readonly Realm _realm;
        private readonly IDisposable _subscription;
        
        public RootTabbedPageViewModel(INavigationService navigationService, IUserDialogs userDialog, RealmSynchronizer synchronizer)
        {
            _navigationService = navigationService;
            _userDialog = userDialog;
            _synchronizer = synchronizer;

            // This Realm stays open for the view model's lifetime, since the notification
            // subscription depends on it; Dispose closes it.
            _realm = Realm.GetInstance();
            _subscription =  _realm.All<RunningRecord>().Where(record => record.Uploaded == false)
                .SubscribeForNotifications(NotUploadedRecordCallback);
        }
        
        private void NotUploadedRecordCallback(IRealmCollection<RunningRecord> sender, ChangeSet changes, Exception error)
        {
            // A null change set is treated as no insertions, and only insertions start a sync, not
            // modifications or deletions.
            var insertedIndices = changes?.InsertedIndices ?? new int[]{};
            
            if (insertedIndices.Length != 0) {
                this._synchronizer.StartSynchronization();
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            // The country update and notice refresh run only with internet access; failures of the
            // update are ignored so the rest still runs.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    using (var http = new HttpManager())
                    {
                        var result = await http.UpdateUser(new BeanUserUpdate
                        {
                            Country = PreferencesHelper.RegionInfo.TwoLetterISORegionName
                        });
                    }
                }
                catch (ApiException)
                {

                }
                catch (Exception)
                {

                }

                await NoticeHelper.UpdateNotices();
            }

            // The sync task is started but not awaited, so navigation below does not wait for
            // uploads.
            var synchronizingTask = _synchronizer.StartSynchronization();

            await Task.Delay(TimeSpan.FromMilliseconds(500));

            if (PreferencesHelper.IsNewNoticeExist)
            {
                // The flag is cleared before navigating, so each new notice opens once, and the
                // return skips the tutorial check on this arrival.
                PreferencesHelper.IsNewNoticeExist = false;

                using (var realm = Realm.GetInstance())
                {
                    var latestNotice = realm.All<Notice>()?.OrderByDescending(x => x.CreatedAt).FirstOrDefault();

                    if (latestNotice != null)
                    {
                        using (UserDialogs.Instance.Loading())
                        {
                            var navigationParam = new NavigationParameters
                            {
                                {"Notice", latestNotice.ToBeanNotice()}
                            };

                            var result = await _navigationService.NavigateAsync("RootNavigationPage/NoticePage", navigationParam);

                            if (!result.Success)
                            {

                            }
                        }
                    }
                }

                return;
            }

            if (PreferencesHelper.IsFirstLogin)
            {
                // Cleared first so the tutorial opens only on the first arrival, even if
                // navigation fails.
                PreferencesHelper.IsFirstLogin = false;

                using (UserDialogs.Instance.Loading())
                {
                    var result = await _navigationService.NavigateAsync("RootNavigationPage/TutorialStartPage");

                    if (!result.Success)
                    {

                    }
                }
            }
        }

        public void Dispose()
        {
            // Closes the Realm opened in the constructor, then disposes the subscription.
            _realm?.Dispose();
            _subscription?.Dispose();
        }
    }
}
