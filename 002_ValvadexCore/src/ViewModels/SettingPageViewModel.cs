/*
 * Backs the settings screen by showing the user's age, height and weight from the local Realm
 * store and offering commands that open setting pages, sign out, or open the LED page only when a
 * device is saved. Each time the page becomes active and is not busy, LoadDataAsync runs on a
 * background task. It snapshots the stored profile into the _old fields and, when online, sends
 * local profile changes to the server. SetUserProfile writes that snapshot and SyncUserProfile and
 * OnUserUpdateSuccess compare against it, so it must run first. Every command checks IsBusy, so a
 * second tap is ignored while an action runs.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Valvadex.Core.UserControl;
using Plugin.Connectivity;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    public class SettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        private readonly IPageDialogService _dialogService;

        /// <summary>
        /// Shared client taken from HttpManager.GetInstance in the constructor; used for profile
        /// updates and sign-out.
        /// </summary>
        private HttpManager _http;

        /// <summary>
        /// Snapshot of the profile as last shown, written only by SetUserProfile; Height is kept in
        /// display units (stored value times 100).
        /// </summary>
        private int _oldAge;
        private float _oldHeight;
        private float _oldWeight;

        private string _age;
        /// <summary>
        /// Display strings bound by the page; SetProperty raises change notification only when the
        /// value differs.
        /// </summary>
        public string Age
        {
            get { return _age; }
            set { SetProperty(ref _age, value); }
        }
        private string _height;
        public string Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value); }
        }
        private string _weight;
        public string Weight
        {
            get { return _weight; }
            set { SetProperty(ref _weight, value); }
        }

        #region Commands
        public DelegateCommand NavigateToAccountSettingPageCommand { get; private set; }
        public DelegateCommand NavigateToAgeSettingPageCommand { get; private set; }
        public DelegateCommand NavigateToAboutSettingPageCommand { get; private set; }
        public DelegateCommand NavigateToBluetoothSettingPageCommand { get; private set; }
        public DelegateCommand NavigateToTutorialPageCommand { get; private set; }
        public DelegateCommand NavigateToLedSettingPageCommand { get; private set; }
        public DelegateCommand NavigateToFirmwareUpdateSettingPageCommand { get; private set; }

        public DelegateCommand NavigateToHeightSettingPageCommand { get; private set; }
        public DelegateCommand NavigateToSignInPageCommand { get; private set; }
        public DelegateCommand NavigateToWeightSettingPageCommand { get; private set; }

        #endregion Commands

        public SettingPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            this._dialogService = dialogService;

            NavigateToAgeSettingPageCommand = new DelegateCommand(NavigateToAgeSettingPage);
            NavigateToAboutSettingPageCommand = new DelegateCommand(NavigateToAboutSettingPage);
            NavigateToAccountSettingPageCommand = new DelegateCommand(NavigateToAccountSettingPage);
            NavigateToBluetoothSettingPageCommand = new DelegateCommand(NavigateToBluetoothSettingPage);
            NavigateToTutorialPageCommand = new DelegateCommand(NavigateToTutorialPage);
            NavigateToLedSettingPageCommand = new DelegateCommand(NavigateToLedSettingPage);
            NavigateToFirmwareUpdateSettingPageCommand = new DelegateCommand(NavigateToFirmwareUpdateSettingPage);
            NavigateToHeightSettingPageCommand = new DelegateCommand(NavigateToHeightSettingPage);
            NavigateToSignInPageCommand = new DelegateCommand(NavigateToSignInPage);
            NavigateToWeightSettingPageCommand = new DelegateCommand(NavigateToWeightSettingPage);

            _http = HttpManager.GetInstance();
            // Loading is driven by activation rather than by navigation alone, so the profile is
            // refreshed each time the user comes back from a sub-page such as AgeSettingPage.
            IsActiveChanged += OnIsActiveChanged;
        }
        private async void OnIsActiveChanged(object sender, EventArgs eventArgs)
        {
            // Skips loading while IsBusy is set, so returning from a page whose navigation is
            // still settling does not start a second load.
            if (IsActive && !IsBusy)
            {

                await LoadDataAsync(NavigationParam);
            }
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            // Runs on the thread pool so Realm reads and the network call stay off the UI thread;
            // each step opens its own Realm instance because instances belong to the thread that
            // opened them.
            return Task.Run(async () => 
            {
                // Takes the snapshot before SyncUserProfile compares the stored user against it.
                SetUserProfile();

                await Task.Yield();

                // When app is online, sync user profile data.
                // If user data is changed after last updated time, update user data to server.
                if (CrossConnectivity.Current.IsConnected)
                {
                    //Update user basic profile.
                    SyncUserProfile();

                    // Refreshes the snapshot and display after SyncUserProfile, so
                    // OnUserUpdateSuccess later compares server values against the current local
                    // ones.
                    SetUserProfile();

                    V1UserUpdate pendingUpdate = null;
                    string pendingUuid = null;
                    using (Realm realm = Realm.GetInstance())
                    {
                        //Update user
                        Models.Domains.User localUser = realm.GetUser();

                        // A missing timestamp counts as 0. Example: local 1500 and server null
                        // gives 1500 > 0, so the profile is sent; both null gives 0 > 0, false, so
                        // nothing is sent.
                        long localUpdatedTime = localUser.LocalUpdatedTime == null ? 0 : (long)localUser.LocalUpdatedTime;
                        long serverUpdatedTime = localUser.ServerUpdatedTime == null ? 0 : (long)localUser.ServerUpdatedTime;

                        if (localUpdatedTime > serverUpdatedTime)
                        {
                            // Values are copied into a plain update object and the UUID into a
                            // string while the Realm is open. The request then runs after the
                            // instance is disposed, and no live Realm object is used across the
                            // await.
                            pendingUpdate = new V1UserUpdate()
                            {
                                Index = localUser.Index,
                                Name = localUser.Name,
                                Age = localUser.Age,
                                DateOfBirth = localUser.DateOfBirth,
                                Height = localUser.Height,
                                Weight = localUser.Weight,
                                Gender = localUser.Gender,
                                Country = localUser.Country,
                                City = localUser.City
                            };
                            pendingUuid = localUser.UUID;
                        }
                    }

                    // Any failure is dropped silently. The timestamps stay unchanged, so local
                    // time is still ahead of server time and the next activation tries the same
                    // update again.
                    if (pendingUpdate != null)
                    {
                        try
                        {
                            Models.Domains.User user = await _http.UpdateUser(pendingUpdate, pendingUuid);

                            OnUserUpdateSuccess(user);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Unsubscribing stops activation events from starting loads once the page is torn down.
        /// </summary>
        public override void Destroy()
        {
            IsActiveChanged -= OnIsActiveChanged;
        }

        /// <summary>
        /// Merges the server reply into the stored user inside one write transaction. A field is
        /// taken from the server only when it differs from the snapshot, and ServerUpdatedTime is
        /// always copied. That stops the next load from resending unless the local time moves ahead
        /// again.
        /// </summary>
        private void OnUserUpdateSuccess(User user)
        {
            using (Realm realm = Realm.GetInstance())
            {
                var localUser = realm.GetUser();
                realm.Write(() =>
                {
                    if (user.Age != _oldAge)//Profile was modified on other device. Use modified value.
                    {
                        localUser.Age = user.Age;
                    }
                    if (user.Height != _oldHeight)//Profile was modified on other device. Use modified value.
                    {
                        localUser.Height = user.Height;
                    }
                    if (user.Weight != _oldWeight)//Profile was modified on other device. Use modified value.
                    {
                        localUser.Weight = user.Weight;
                    }

                    localUser.ServerUpdatedTime = user.ServerUpdatedTime;
                });
            }
            // Shows the server's returned user, not the merged Realm record, and resets the
            // snapshot from it.
            SetUserProfile(user);
        }

        private void OnSignOutFail()
        {
        }

        /// <summary>
        /// Wipes the whole local Realm store before leaving, then navigates to an absolute
        /// "root/SignInPage" route, which replaces the navigation stack. IsBusy stays set because
        /// this page is discarded.
        /// </summary>
        private async void OnSignOutSuccess()
        {
            using (Realm realm = Realm.GetInstance())
            {
                realm.Clear();
            }
            await NavigateAsyncAbsolute(null, "root", "SignInPage");
        }

        /// <summary>
        /// Signs out on the server first. Local data is cleared only after that call succeeds.
        /// </summary>
        private async void NavigateToSignInPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            try
            {
                await _http.SignOut();
                OnSignOutSuccess();
            }
            catch (Exception)
            {
                OnSignOutFail();
                // Reset only on failure so the user can retry. On success the page is replaced, so
                // the flag does not matter.
                IsBusy = false;
            }
        }

        private async void NavigateToAccountSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // IsBusy stays set for the whole awaited navigation, which keeps a double tap from
            // pushing the page twice.
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "AccountSettingPage");
            IsBusy = false;
        }
        private async void NavigateToAboutSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "AboutSettingPage");
            IsBusy = false;
        }
        private async void NavigateToAgeSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "AgeSettingPage");
            IsBusy = false;
        }
        private async void NavigateToBluetoothSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "BluetoothSettingPage");
            IsBusy = false;
        }
        private async void NavigateToTutorialPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "TutorialPage");
            IsBusy = false;
        }
        private async void NavigateToLedSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            using (Realm realm = Realm.GetInstance())
            {
                Preference preference = realm.All<Preference>().FirstOrDefault();
                // A missing Preference row or a DeviceGuid that is null, empty or only whitespace
                // all count as no device. In that case the dialog offers Bluetooth setup instead.
                if (preference == null || preference.DeviceGuid == null || preference.DeviceGuid.Trim().Length == 0)
                {
                    // The dialog is not awaited, and IsBusy is cleared right away so other
                    // commands still work while it is open.
                    ShowDeviceSettingNeededDialog(AppResources.AlertMessageConnectBiomechEngine);
                    IsBusy = false;
                    return;
                }
            }
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "LedSettingPage");
            IsBusy = false;
        }

        private async void NavigateToFirmwareUpdateSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "FirmwareUpdateSettingPage");
            IsBusy = false;
        }

        private async void NavigateToHeightSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "HeightSettingPage");
            IsBusy = false;
        }
        private async void NavigateToWeightSettingPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromRight
                },
                "WeightSettingPage");
            IsBusy = false;
        }


        /// <summary>
        /// Reads from Realm unless a user is passed in, as OnUserUpdateSuccess does with the server
        /// reply. Example: Age 30, Height 1.75 and Weight 62.5 give "30", "175cm" and "62.5kg", and
        /// the snapshot holds 30, 175 and 62.5.
        /// </summary>
        private void SetUserProfile(User user = null)
        {
            using (Realm realm = Realm.GetInstance())
            {
                user = user == null ? realm.GetUser() : user;

                int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                string dateStr = user.DateOfBirth == null ? DateTime.Now.ToString("yyyyMMdd") : user.DateOfBirth;
                int dateOfBirth = int.Parse(dateStr);
                _oldAge = (int)user.Age;
                _oldHeight = (float)user.Height * 100;
                _oldWeight = (float)user.Weight;
                Age = _oldAge + "";
                Height = _oldHeight + "cm";
                Weight = _oldWeight + "kg";


            }
        }

        /// <summary>
        /// Builds an update holding only the age, height and weight fields that differ from the
        /// snapshot. Height is scaled by 100 before comparing, to match the snapshot's units. When
        /// no field differs, nothing is sent.
        /// </summary>
        private void SyncUserProfile()
        {
            var update = new V1UserUpdate();
            bool needUpdate = false;
            string uuid;
            using (Realm realm = Realm.GetInstance())
            {
                User user = realm.GetUser();


                uuid = user.UUID;

                update = new V1UserUpdate();

                if (user.Age != _oldAge)
                {
                    update.Age = user.Age;
                    needUpdate = true;
                }
                if (user.Height * 100 != _oldHeight)
                {
                    update.Height = user.Height;
                    needUpdate = true;
                }
                if (user.Weight != _oldWeight)
                {
                    update.Weight = user.Weight;
                    needUpdate = true;
                }


            }

            if (needUpdate)
            {
                update.UUID = uuid;
                // Updated on server
                _http.UpdateUser(update, uuid);

            }
        }

        /*
         * Shows dialog to alert device setting needed. User can cancel or navigate to bluetooth setting page.
         */
        private void ShowDeviceSettingNeededDialog(string message)
        {
            // The alert is shown through the main thread because this method can be reached from
            // command handlers, and the dialog service is UI-bound.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var ok = await _dialogService.DisplayAlertAsync(AppResources.AlertMessageConnectDeviceTitle,
                                             message,
                                             AppResources.AlertMessageConnect,
                                             AppResources.AlertMessageLater);
                // ok is true only when the Connect button is chosen. That button opens
                // BluetoothSettingPage with no navigation parameter, so the default transition is
                // used.
                if (ok)
                {
                    await NavigateAsyncRelative(null, "BluetoothSettingPage");
                }
            });
        }
    }
}
