using Valvadex.Services.Permissions;
using Valvadex.Services.HealthKit;
using Valvadex.Models.Domains.OAuth;
using Valvadex.Services.OAuth;
using Valvadex.Services.OAuth.Client;
using Valvadex.Services.Safari;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Valvadex.UIComponents.PopupPages;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Services;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Realms;
using Valvadex.Services.Database;

namespace Valvadex.ViewModels
{
    public class ConnectedServicesPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IHealthKitPermission _healthKitPermissionService;
        private readonly IHealthKitService _healthKitService;
        private readonly ISafariService _safariService;
        #region Command
        public DelegateCommand StravaCommand { get; set; }
        public DelegateCommand AppleHealthCommand { get; set; }
        #endregion

        #region Field
        private string _healthKitConnection;
        private string _stravaConnection;
        private bool _isLoading;
        private readonly StravaOAuthClient _stravaOAuthClient;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public string StravaConnection
        {
            get => _stravaConnection;
            set => SetProperty(ref _stravaConnection, value);
        }

        public string HealthKitConnection
        {
            get => _healthKitConnection;
            set => SetProperty(ref _healthKitConnection, value);
        }

        #endregion
      
        public ConnectedServicesPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IHealthKitPermission healthKitPermissionService, ISafariService safariService)
        {
            _safariService = safariService;
          
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _healthKitPermissionService = healthKitPermissionService;

            _stravaOAuthClient = StravaOAuthClient.GetInstance();

            StravaCommand = new DelegateCommand(TapStrava);
            AppleHealthCommand = new DelegateCommand(ConnectAppleHealth);
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
#if DEBUG
            Debug.WriteLine("ConnectedServices - Navigated From");
#endif
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
#if DEBUG
            Debug.WriteLine("ConnectedServices - Navigated To");
#endif
            // Localizeファイルから表示文字列を取得
            StravaConnection = TextResource.ConnectedServicesPage_LabelNotConnected;
            HealthKitConnection = TextResource.ConnectedServicesPage_LabelNotConnected;
            // HeatKitパーミッション
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                if (_healthKitPermissionService.IsAnyPermissionAuthorized())
                {
                    HealthKitConnection = TextResource.ConnectedServicesPage_LabelConnected;
                }
            }

            // OAuth - Strava
            using (var realm = Realm.GetInstance())
            {
                if (realm.GetUserStrava()?.AccessToken != null)
                {
                    StravaConnection = TextResource.ConnectedServicesPage_LabelConnected;
                }
            }
        }

        /// <summary>
        /// Stravaタップハンドル
        /// </summary>
        public async void TapStrava()
        {
            if (IsLoading) return;
            IsLoading = true;

            var connected = false;
            using (var realm = Realm.GetInstance())
            {
                if (realm.GetUserStrava() != null)
                {
                    connected = true;
                }
            }

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                _pageDialogService.ShowNetworkOffAlert();
                IsLoading = false;
                return;
            }

            // すでに連携が完了している場合は連携解除のチェックを行う
            if (connected)
            {
                // 解除ダイアログ表示
                var confirm = await _pageDialogService.DisplayAlertAsync(
                    TextResource.Common_DialogDisconnectStravaTitle,
                    TextResource.Common_DialogDisconnectStravaContent, TextResource.Common_DialogDisconnect,
                    TextResource.Common_Cancel);
                // 解除する場合は確認ポップアップを表示
                if (confirm)
                {
                    await DisconnectStrava();
                }
            }
            else
            {
                // 連携ダイアログ表示
                var confirm = await _pageDialogService.DisplayAlertAsync(
                    TextResource.Common_DialogConnectStravaTitle,
                    TextResource.Common_DialogConnectStravaContent, TextResource.Common_DialogConnect,
                    TextResource.Common_Cancel);
                if (confirm)
                {
                    await ConnectStrava();
                }
            }
            IsLoading = false;
        }
        /// <summary>
        /// Stravaコネクト実行
        /// </summary>
        /// <returns></returns>
        public async Task ConnectStrava()
        {
            _stravaOAuthClient.Completed -= OnStravaDataReceived;
            _stravaOAuthClient.Completed += OnStravaDataReceived;
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
#if DEBUG
                Debug.WriteLine("safariconnect");
#endif
                await _safariService.OpenSafariService(_stravaOAuthClient.GetAuthorizationUrl());
            }
            else
            {
                await _stravaOAuthClient.AuthorizeWithBrowser();
            }
        }

        /// <summary>
        /// Stravaディスコネクト実行
        /// </summary>
        /// <returns></returns>
        public async Task DisconnectStrava()
        {
            // 処理中ポップアップ表示
            var popup = new ToastPopupPage("Loading", 2000);
            await PopupNavigation.Instance.PushAsync(popup);

            // 接続解除処理
            using (var realm = Realm.GetInstance())
            {
                var userStrava = realm.GetUserStrava();
                var accessToken = userStrava.AccessToken;
                var refreshToken = userStrava.RefreshToken;
                
                try
                {
                    // トークンに問題あるとき
                    if (_stravaOAuthClient.IsExpired(userStrava.ExpiresAt))
                    {
                        // リフレッシュして、更新
                        var newTokens = await _stravaOAuthClient.RefreshToken(refreshToken);
                        accessToken = newTokens.AccessToken;
                    }
                    await _stravaOAuthClient.Deauthorizate(accessToken);
                    // 処理終了後書き込み
                    realm.Write(() =>
                    {
                        realm.RemoveAll<UserStrava>();
                    });
                    StravaConnection = TextResource.ConnectedServicesPage_LabelNotConnected;
                }
                catch (Exception)
                {
                }
            }

            // ダイアログ閉じる
            await PopupNavigation.Instance.RemovePageAsync(popup);
        }

        public async void ConnectAppleHealth()
        {
            if (_healthKitPermissionService.IsNeverAskedAuthorization())
            {
                await Task.Run(async () =>
                {
                    await _healthKitPermissionService.RequestHealthKitAuthorization();
                });
                if (_healthKitPermissionService.IsAnyPermissionAuthorized())
                {
                    HealthKitConnection = TextResource.ConnectedServicesPage_LabelConnected;
                }
            }
            // 一回アラートを表示していたら、アラートを表示するのみ
            else
            {
                var title = TextResource.Common_DialogPermissionAppleHealthTitle;
                var content = TextResource.Common_DialogPermissionAppleHealthContent;
                await _pageDialogService.DisplayAlertAsync(title, content, "OK");
            }
        }

        /// <summary>
        /// oauthコールバック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnStravaDataReceived(object sender, OAuthEventArgs e)
        {
#if DEBUG
            Debug.WriteLine("safariconnect");
#endif
            // Safariを(iOSの場合)閉じる。
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await _safariService.CloseSafariService();
            }

            _stravaOAuthClient.Completed -= OnStravaDataReceived;

            IsLoading = true; //ぐるぐる
            await Task.Delay(1300);

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                _pageDialogService.ShowNetworkOffAlert();
                IsLoading = false;
                return;
            }

            // 処理中ポップアップ表示
            var popup = new ToastPopupPage("Loading", 2000);
            await PopupNavigation.Instance.PushAsync(popup);
            try
            {
                var tokens = await _stravaOAuthClient.ExchangeToken(e.Uri);
                using (var realm = await Realm.GetInstanceAsync())
                {
                    await realm.WriteAsync(r =>
                    {
                        var user = r.GetOrMakeUser();
                        // とりあえず不要になったデータを削除
                        r.RemoveAll<UserStrava>();
                        user.Strava = new UserStrava
                        {
                            AccessToken = tokens.AccessToken,
                            RefreshToken = tokens.RefreshToken,
                            ExpiresAt = tokens.ExpiresAt
                        };
                    });
                }
                StravaConnection = TextResource.ConnectedServicesPage_LabelConnected;
            }
            catch (Exception)
            {
                // Strava認証エラー
            }

            IsLoading = false;
            await PopupNavigation.Instance.RemovePageAsync(popup);
        }
    }
}
