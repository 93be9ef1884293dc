/*
 * Collects age, height and weight after sign-up, sends them to the server as a user update, and
 * moves to the tabbed RunningPage either way. On each navigation to the page, the base class calls
 * LoadDataAsync, which fills the three text fields with the User defaults. The update command
 * parses the fields, reads the current user's UUID from Realm, and hands the server's reply to the
 * success or failure handler. IsBusy guards both commands against a second tap and is cleared only
 * after a handler has finished navigating.
 */
using System;
using System.Threading.Tasks;
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Valvadex.Core.UserControl;
using Prism.Commands;
using Prism.Navigation;
using Realms;

namespace Valvadex.Core.ViewModels
{
    public class SignUpDetailPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public string Age
        {
            get => _age;
            set => SetProperty(ref _age, value);
        }

        public string Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        public string Weight
        {
            get => _weight;
            set  => SetProperty(ref _weight, value);
        }

        private string _age;

        private string _height;

        private string _weight;
        
        private readonly HttpManager _http;

        public DelegateCommand AfterUpdateNavigateToRootTabbedPageCommand { get; private set; }

        public DelegateCommand AfterSkipNavigateToRootTabbedPageCommand { get; private set; }

        public SignUpDetailPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            AfterUpdateNavigateToRootTabbedPageCommand = new DelegateCommand(AfterUpdateNavigateToRootTabbedPage);
            AfterSkipNavigateToRootTabbedPageCommand = new DelegateCommand(AfterSkipNavigateToRootTabbedPage);
            _http = HttpManager.GetInstance();
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() => {
                /* Set default values */
                Age =  $"{User.DEFAULT_AGE}";
                // Height is shown as a hundred times the stored default, which matches the
                // division by 100 when the command parses it back.
                Height = $"{User.DEFAULT_HEIGHT * 100}";
                Weight = $"{User.DEFAULT_WEIGHT}";
            });
        }
        
        public override void Destroy()
        {
            
        }

        private async void OnUserUpdateSuccess(User user)
        {
            /* Save data to Realm */
            using (var realm = Realm.GetInstance())
            {
                // Only the success path stores the user returned by the server locally; the
                // failure path navigates without saving anything.
                RealmUserExtension.SaveUser(realm, user);
            }
            /* Navigation to RunningPage */
            await NavigateAsyncTabbedPage(new BaseNavigationParam
            {
                Transition = TransitionType.Fade
            }, "RunningPage");
            // IsBusy is reset only after the awaited navigation, so taps during the transition are
            // ignored.
            IsBusy = false;
        }

        private async void OnUserUpdateFail(Exception error)
        {
            /* Fail then ignore and skip */
            /* Navigation to RunningPage */
            await NavigateAsyncTabbedPage(new BaseNavigationParam
            {
                Transition = TransitionType.Fade
            }, "RunningPage");
            IsBusy = false;
        }

        private async void AfterUpdateNavigateToRootTabbedPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            
            int age;
            float height, weight;
            try
            {
                age = Convert.ToInt32(Age);
                // Rounds to two decimals before scaling, so "175.456" becomes 175.46 and then
                // 1.7546 is sent.
                height = (float)Math.Round(Convert.ToSingle(Height), 2) / 100;
                weight = (float) Math.Round(Convert.ToSingle(Weight), 2);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                // Any non-numeric, empty or out-of-range entry ends the command silently, with no
                // message, and leaves the user on the page.
                IsBusy = false;
                return;
            }

            string currentUserUUID;
            using (var realm = Realm.GetInstance())
            {
                // The UUID comes from the locally saved user and is used both in the request body
                // and as the request target.
                var user = RealmUserExtension.GetUser(realm);
                currentUserUUID = user.UUID;
            }

            V1UserUpdate userUpdate = new V1UserUpdate
            {
                UUID = currentUserUUID,
                Age = age,
                Height = height,
                Weight = weight,
            };

            // Whether the server accepts or rejects the update, one of the handlers takes the user
            // to RunningPage, so a failed update only loses the entered values.
            try
            {
                /*
                 * Http request
                 */
                var user = await _http.UpdateUser(userUpdate, currentUserUUID);

                /* Success */
                OnUserUpdateSuccess(user);
            }
            catch (Exception error)
            {
                /* Fail */
                OnUserUpdateFail(error);
            }
        }

        /// <summary>
        /// Leaves the server data unchanged and goes straight to RunningPage with a fade.
        /// </summary>
        private async void AfterSkipNavigateToRootTabbedPage()
        {
            if (IsBusy)
            {
                return;
            }
        
            /* Loading... */
            IsBusy = true;
            
            await NavigateAsyncTabbedPage(new BaseNavigationParam
            {
                Transition = TransitionType.Fade
            }, "RunningPage");
            
            IsBusy = false;
        }
    }
}
