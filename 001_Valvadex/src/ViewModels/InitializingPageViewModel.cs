/*
 * Decides where the app goes after its splash page and sends it there. On arrival it waits 1.5
 * seconds. If Realm still holds a TempRunningRecord, it resumes that run. Otherwise it caches the
 * last known location, preloads a tutorial image, and checks in order for missing permissions, an
 * unset region, no internet, and a missing host or token. If all of those pass, it checks the
 * token online and may refresh it first. Several branches test the shared _isOnNavigating flag to
 * skip a second navigation while one is running, and the constructor starts mirroring the BLE
 * adapter state into preferences.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using BranoLia;
using Valvadex.Services.Database;
using Valvadex.Services.Ble;
using Valvadex.Services.Preferences;
using Valvadex.Services.Permissions;
using Valvadex.Services.Helpers;
using Valvadex.Helpers;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Essentials;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System.Reactive.Linq;
using nexus.protocols.ble;
using Valvadex.Core.Models.Domains;
using System.Linq;

using Realms;
using Prism.AppModel;
using Newtonsoft.Json;
using BranoLia.Bean;
using Device = Xamarin.Forms.Device;
using nexus.core;
using System.Text;
using Valvadex.Support.Extensions;
using Valvadex.Views;
using BranoLia.Bean.Response;
using BranoLia.Bean.Pair;
using FFImageLoading;

namespace Valvadex.ViewModels
{
    public class InitializingPageViewModel : BindableBase, INavigatedAware
    {
        /// <summary>
        /// Stores the injected services and starts BLE state tracking at construction, before
        /// OnNavigatedTo ever runs.
        /// </summary>
        public InitializingPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IUserDialogs userDialog, IBluetoothLowEnergyAdapter adapter)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _userDialog = userDialog;
            _adapter = adapter;
            InitializeBleStatus(_adapter);
        }

        #region -- Public helpers --

        #endregion

        #region -- Public property declarations --


        #endregion

        #region -- Public Commands declaration --

        #endregion

        #region -- Overrides --

        public void OnNavigatedFrom(INavigationParameters parameters) { }

        /// <summary>
        /// The interface method returns void, so this work runs as async void: Prism does not await
        /// it, and an exception not caught here is not returned to the caller.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Keeps the splash page up for 1500 ms before any check runs.
            await Task.Delay(TimeSpan.FromMilliseconds(1500));

            var http = new HttpManager();
            var deepLink = PreferencesHelper.DeepLink;

            using (var realm = await Realm.GetInstanceAsync())
            {
                // A TempRunningRecord still in Realm sends the user to SaveRunningPage with
                // unsaved=true and the first record's Index, and the method ends without running
                // any other check.
                if (realm.All<TempRunningRecord>().Any())
                {
                    long targetIndex = realm.All<TempRunningRecord>().First().Index;

                    var param = new NavigationParameters();
                    param.Add("unsaved", true);
                    param.Add("recordIndex", targetIndex);

                    var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(SaveRunningPage)}", param, true);
                    return;
                }
            }

            ChinaCheckerExtension.IsChinaChecker();

            // Starts loading the compiled GIF into FFImageLoading's cache without binding it to a
            // view; the empty callbacks ignore success, failure and completion.
            var preloadWork = FFImageLoading.ImageService.Instance
                .LoadCompiledResource("tutorialhowtoconnectpage_soulrfpbio.gif")
                .Success(() =>
                {
                })
                .Error((exception) =>
                {
                })
                .Finish((work) =>
                {
                });

            preloadWork.Preload();

            // The location is read only when permission is already granted, and a null last-known
            // location leaves the earlier cached value in place. Any exception is swallowed so
            // startup continues.
            try
            {
                var locationPermissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
                if (locationPermissionStatus == PermissionStatus.Granted)
                {
                    var currentLocation = await Geolocation.GetLastKnownLocationAsync();
                    if (currentLocation != null)
                    {
                        PreferencesHelper.CurrentLocation = currentLocation;
                    }
                }
            }
            catch (Exception e)
            {

            }

            // permissionAsked limits the GrantPermissionPage detour to once per view model
            // instance. Because && short-circuits, IsAllPermissionGranted is not called again
            // after that, and later arrivals move on even if permissions are still missing.
            bool needPromptPermission = !permissionAsked && !(await IsAllPermissionGranted());
            if (needPromptPermission)
            {
                if (_isOnNavigating) return;
                _isOnNavigating = true;

                permissionAsked = true;

                var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(GrantPermissionPage)}", null, true);

                _isOnNavigating = false;
            }
            else if (PreferencesHelper.RegionInfo == null)
            {
                if (_isOnNavigating) return;
                _isOnNavigating = true;

                // リージョンの選択を促す
                var result = await _navigationService.NavigateAsync($"RootNavigationPage/{nameof(DetectEuPage)}", null, true);

                _isOnNavigating = false;
            }
            else if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                // Offline, the stored user picks the target: with no UUID the app goes to
                // StartPage, otherwise it opens the run tab of RootTabbedPage through an absolute
                // path, which replaces the navigation stack.
                string currentUuid;
                using (var realm = await Realm.GetInstanceAsync())
                {
                    currentUuid = realm.GetOrMakeUser().UUID;
                }

                if (currentUuid.IsNullOrEmpty())
                {
                    var result = await _navigationService.NavigateAsync($"../{nameof(StartPage)}", null, false);
                    return;
                }

                if (_isOnNavigating) return;
                _isOnNavigating = true;

                var result2 = await _navigationService.NavigateAsync($"/{nameof(RootNavigationPage)}/{nameof(RootTabbedPage)}?selectedTab={nameof(RunTabPage)}");

                _isOnNavigating = false;
            }
            else if (HttpConfig.DefaultConfig.ServiceHost == null || HttpConfig.DefaultConfig.Token == null)
            {
                // Without a service host or a token the online checks below cannot run, so the
                // user goes to StartPage.
                if (_isOnNavigating) return;
                _isOnNavigating = true;

                var result = await _navigationService.NavigateAsync($"../{nameof(StartPage)}", null, false);

                _isOnNavigating = false;
            }
            else
            {
                try
                {
                    // A refresh is attempted first. Its own API failures are swallowed, but a
                    // stored token that cannot be split or parsed throws out of it into the
                    // general catch below.
                    await RefreshIfTokenExpiring();

                    _cts = new CancellationTokenSource();
                    // CancelAfter(10000) cancels the token check after 10 seconds; _cts is cleared
                    // again after the try block on paths that reach it.
                    _cts.CancelAfter(10000);

                    var checkTokenResult = await http.CheckToken(_cts.Token);
                    // When CheckToken returns false, no navigation happens in this branch and the
                    // page stays on screen.
                    if (checkTokenResult)
                    {
                        using (var realm = Realm.GetInstance())
                        {
                            var user = realm.GetOrMakeUser();
                            // A local user without a UUID is filled in from the server before the
                            // main tabs open.
                            if (user?.UUID == null)
                            {
                                var beanUser = await http.GetUser(CancellationToken.None);
                                realm.SaveUser(beanUser.ToUser());
                            }
                        }

                        _isOnNavigating = true;

                        var result = await _navigationService.NavigateAsync($"/{nameof(RootNavigationPage)}/{nameof(RootTabbedPage)}?selectedTab={nameof(RunTabPage)}");

                        _isOnNavigating = false;
                    }
                }
                catch (ApiException e)
                {
                    // An ApiException clears the saved host, region, temp-sign flag and token in
                    // both preferences and the live HttpConfig. The app then restarts at StartPage
                    // with a fresh stack.
                    PreferencesHelper.Host = null;
                    PreferencesHelper.HostingRegion = null;
                    PreferencesHelper.IsTempSigned = false;
                    PreferencesHelper.Token = null;

                    HttpConfig.DefaultConfig.UserUuid = null;
                    HttpConfig.DefaultConfig.ServiceHost = null;
                    HttpConfig.DefaultConfig.Token = null;

                    var result = await _navigationService.NavigateAsync($"/{nameof(RootNavigationPage)}/{nameof(StartPage)}");

                    _isOnNavigating = false;
                }
                catch (Exception e)
                {
                    // Any other failure falls back like the offline branch: StartPage when no user
                    // UUID is stored, otherwise the run tab.
                    string currentUuid;
                    using (var realm = await Realm.GetInstanceAsync())
                    {
                        currentUuid = realm.GetOrMakeUser().UUID;
                    }

                    if (currentUuid.IsNullOrEmpty())
                    {
                        var result = await _navigationService.NavigateAsync($"../{nameof(StartPage)}", null, false);
                        return;
                    }
                    if (_isOnNavigating)
                    {
                        return;
                    }
                    _isOnNavigating = true;

                    var result2 = await _navigationService.NavigateAsync($"/{nameof(RootNavigationPage)}/{nameof(RootTabbedPage)}?selectedTab={nameof(RunTabPage)}");
                    _isOnNavigating = false;
                }

                _cts = null;
            }

            return;
        }

        #endregion

        #region -- Private helpers --
        /// <summary>
        /// Returns true only when both location-when-in-use and storage are granted, and storage is
        /// not queried when location is not. The local isGrantedGpsPermission is true when location
        /// is not granted.
        /// </summary>
        async Task<bool> IsAllPermissionGranted()
        {
            var isGrantedGpsPermission = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse) != PermissionStatus.Granted;
            if (isGrantedGpsPermission) return false;

            var isGrantedStoragePermission = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) == PermissionStatus.Granted;
            return isGrantedStoragePermission;
        }

        /// <summary>
        /// Reads exp from the stored JWT by splitting the token on '.', base64url-decoding the
        /// second segment and parsing it as JSON. A refresh runs when exp - now is below
        /// 7776000000, with now taken from ToPosixMill. For example, a difference of 1000
        /// refreshes, and an already expired token gives a negative difference and also refreshes.
        /// </summary>
        async Task RefreshIfTokenExpiring()
        {
            using (var http = new HttpManager())
            {
                var token = PreferencesHelper.Token;
                var jwtPayload = JsonConvert.DeserializeObject<JwtPayload>(Encoding.UTF8.GetString(token.Split('.')[1].FromBase64Url()));
                var exp = jwtPayload.Exp;

                var now = DateTimeOffset.UtcNow.ToPosixMill();

                if (7776000000L > exp - now)
                {
                    try
                    {
                        // A successful refresh overwrites host, region, token and temp-sign flag
                        // in preferences; any failure leaves the old values untouched.
                        BeanAccessInfo token2 = await http.RefreshToken(CancellationToken.None);

                        // Refresh Tokenを受け取って保存
                        PreferencesHelper.Host = token2.Host;
                        PreferencesHelper.HostingRegion = token2.HostingRegion;
                        PreferencesHelper.Token = token2.Token;
                        PreferencesHelper.IsTempSigned = token2.IsTempSigned;
                    }
                    catch (ApiException)
                    {

                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Registers the device from the first Preference row unless the server already lists a
        /// device with the same UUID, and All on an empty server list counts as not registered.
        /// With no Preference row it returns at once, and any exception ends it silently.
        /// </summary>
        async Task UploadDeviceToServer()
        {
            try
            {
                using (var realm = Realm.GetInstance())
                using (var api = new HttpManager())
                {
                    var device = realm.All<Preference>().FirstOrDefault();

                    if (device == null)
                    {
                        return;
                    }

                    var serverRegisteredDevices = await api.GetAllDevice(CancellationToken.None);

                    var beanDevice = new BeanDevice
                    {
                        UUID = device.DeviceGuid,
                        Model = device.ModelNo,
                        Firmware = device.FirmwareVersion.ToString(),
                        AdjustHeadAngle = device.HeadAngleAdjustment,
                        Registered = true
                    };

                    if (serverRegisteredDevices.All(registeredDevice => registeredDevice.UUID != device.DeviceGuid))
                    {
                        // Device を登録
                        await api.AddDevice(beanDevice, CancellationToken.None);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Copies the adapter's current state into preferences only when the cached value is
        /// Unknown, then subscribes so every later state change overwrites it.
        /// </summary>
        private static void InitializeBleStatus(IBluetoothLowEnergyAdapter adapter)
        {
            // BLE状態を一旦 BleAdapterState に保存
            // 状態取り損ねた場合、Unknownとなるので、その場合現在の状態を取得しUnknownを上書きする
            if (PreferencesHelper.BleAdapterState == EnabledDisabledState.Unknown)
            {
                PreferencesHelper.BleAdapterState = adapter.CurrentState.Value;
            }

            adapter.CurrentState.Subscribe(state =>
            {
                PreferencesHelper.BleAdapterState = state;
            });
        }

        #endregion

        #region -- Private declarations --

        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly INotificationPermission _notificationPermissionService;
        private readonly IUserDialogs _userDialog;
        private readonly IBluetoothLowEnergyAdapter _adapter;
        /// <summary>
        /// Set only while the online token check is running.
        /// </summary>
        private CancellationTokenSource _cts = null;
        /// <summary>
        /// True while a navigation started by this page is in flight.
        /// </summary>
        private bool _isOnNavigating = false;
        private bool permissionAsked = false;


        #endregion

    }
}
