/*
 * Runs the startup splash. After a one-second pause on the UI thread, it asks for any missing
 * location and storage permissions, clears temporary running data from Realm, and then chooses the
 * first page. A user with no stored remember-me token goes to SignInPage as a new root. Otherwise,
 * an offline user goes straight to the tabbed RunningPage, and an online user goes there only if
 * the server session check passes, or to SignInPage if it fails. Refusing a permission shows a
 * warning but does not stop the startup sequence.
 */
using Valvadex.Core.Database;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism.Services;
using Realms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    public class LoadingPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        private readonly IPageDialogService _dialogService;
        private readonly DateTime _createdTime;
        private HttpManager _http;

        public LoadingPageViewModel(Prism.Navigation.INavigationService navigationService,
                                    IPageDialogService dialogService)
                : base(navigationService)
        {
            _dialogService = dialogService;
            _createdTime = DateTime.Now;
            _http = HttpManager.GetInstance();
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            // The returned task finishes as soon as the work is posted. Initialize runs later on
            // the UI thread, so a caller awaiting LoadDataAsync does not wait for navigation.
            return Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(1000);
                    Initialize();
                });
            });
        }

        public override void Destroy()
        {
        }

        /// <summary>
        /// Because this is async void, no caller observes its exceptions; each step is awaited in
        /// turn, so cleanup starts only after the permission prompts have finished.
        /// </summary>
        private async void Initialize()
        {
            await CheckPermissions();

            await CleanTempDomains();

            using(var realm = Realm.GetInstance())
            {
                IsBusy = true;
                var user = realm.GetUser();
                // A missing user and a user without a token both lead to a fresh sign-in.
                if(user?.RememberMeToken == null)
                {
                    await NavigateAsyncAbsolute(null, new[] {"root", "SignInPage"});
                    return;
                }
                // When offline, the stored token is accepted without asking the server, so the app
                // can still open RunningPage.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await NavigateAsyncTabbedPage(null, new[] {"RunningPage"});
                    return;
                }
                // ユーザ情報チェック
                if(await _http.SessionCheck())
                {
                    await NavigateAsyncTabbedPage(null, new[] {"RunningPage"});
                }
                else
                {
                    await NavigateAsyncAbsolute(null, new[] {"root", "SignInPage"});
                }
                // Reached only after the session-check branch; the two early returns above leave
                // IsBusy set.
                IsBusy = false;
            }
        }

        /// <summary>
        /// 位置情報/ストレージのパーミッションをを許可しているかチェック
        /// </summary>
        private async Task CheckPermissions()
        {
            PermissionStatus locationPermissionStatus =
                    await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
            PermissionStatus storageStatus =
                    await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
            // Only permissions not yet granted are requested, in a single prompt; for example,
            // with location granted and storage denied, only Storage is asked for.
            var requestPermissions = new List<Permission>();
            if(locationPermissionStatus != PermissionStatus.Granted)
            {
                requestPermissions.Add(Permission.LocationWhenInUse);
            }
            if(storageStatus != PermissionStatus.Granted)
            {
                requestPermissions.Add(Permission.Storage);
            }
            if(requestPermissions.Count > 0)
            {
                var requestResult = await CrossPermissions.Current.RequestPermissionsAsync(requestPermissions.ToArray());
                // The warning is shown at most once, for the first refused permission, and the
                // method then returns normally.
                foreach(var value in requestResult.Values)
                {
                    if(value != PermissionStatus.Granted)
                    {
                        await _dialogService.DisplayAlertAsync(AppResources.AlertMessagePermissionTitle,
                                                               AppResources.AlertMessagePermissionWarning,
                                                               AppResources.AlertMessageConfirm);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// テンポラリ情報の削除
        /// </summary>
        private Task CleanTempDomains()
        {
            // Runs on a worker thread with its own Realm instance, because a Realm instance is
            // tied to the thread that opened it.
            return Task.Run(() =>
            {
                using (var realm = Realm.GetInstance())
                {
                    realm.ClearTempRunning();
                }
            });
        }
    }
}
