/*
 * Backs the sign-in screen: it checks the entered e-mail and password, signs in through the
 * HttpManager singleton and routes the user. On success it clears the local Realm and stores the
 * returned user. It then opens password reset for a temporary sign-in, the tutorial on first
 * login, or the running tab otherwise. A failure shows the exception message in ErrorMessage, and
 * IsBusy blocks repeat taps from the request until success navigation or failure handling ends.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Settings = Valvadex.Services.Preferences.PreferencesHelper;
using Valvadex.Core.UserControl;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Realms;

namespace Valvadex.Core.ViewModels
{
    public class SignInPageViewModel : ViewModelBase<BaseNavigationParam>
    {

        private string _errorMessage;
        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        public string ErrorMessage 
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }

        private HttpManager _http;

        private string _userName;

        private string _password;

        #region Commands
        public DelegateCommand NavigateToLicensePageCommand { get; private set; }
        public DelegateCommand NavigateToForgotPasswordPageCommand { get; private set; }
        public DelegateCommand SignInCommand { get; private set; }
        #endregion Commands

        #region Constructor
        public SignInPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            SignInCommand = new DelegateCommand(SignIn);
            NavigateToLicensePageCommand = new DelegateCommand(NavigateToLicensePage);
            NavigateToForgotPasswordPageCommand = new DelegateCommand(NavigateToForgotPasswordPage);

            _http = HttpManager.GetInstance();
        }

        #endregion Constructor

        /// <summary>
        /// Realm.Clear runs before the comparison, so the local user read back comes from an
        /// emptied database. The returned user is saved when its UUID differs from that one or when
        /// the server's update time is newer; null times count as 0.
        /// </summary>
        private async Task OnSignInSuccess(User user)
        {
            long localUpdatedTime;
            long serverUpdatedTime;
            using (Realm realm = Realm.GetInstance())
            {
                realm.Clear();

                //Update user
                User localUser = realm.GetUser();

                localUpdatedTime = localUser.LocalUpdatedTime == null ? 0 : (long)localUser.LocalUpdatedTime;
                serverUpdatedTime = user.ServerUpdatedTime == null ? 0 : (long)user.ServerUpdatedTime;

                if (localUser.UUID != user.UUID || localUpdatedTime < serverUpdatedTime)
                {
                    realm.SaveUser(user, UserName);
                }
            }
            // A null IsTempSigned counts as false; for a temporary sign-in the entered password is
            // passed to PasswordResetPage as the reset token.
            if (user.IsTempSigned ?? false)
            {
                await NavigateAsyncAbsolute(new PasswordResetNavigationParam()
                {
                    Token = Password
                }, "PasswordResetPage");
            }
            else
            {

                if (Settings.IsFirstLogin)
                {
                    await NavigateAsyncAbsolute(null, "root", "TutorialPage");
                }
                else
                {
                    await NavigateAsyncTabbedPage(null, "RunningPage");
                }
            }
            // Released only after navigation completes, so the sign-in command stays blocked
            // during the transition.
            IsBusy = false;
        }

        /// <summary>
        /// Shows the message of any exception from the sign-in request or the success handling, and
        /// unlocks the form.
        /// </summary>
        private void OnSignInFail(Exception error)
        {
            ErrorMessage = error.Message;
            IsBusy = false;
        }

        /// <summary>
        /// SignIn Command
        /// </summary>
        private async void SignIn()
        {
            // The checks run in order and stop at the first failure: blank user name, blank
            // password (whitespace only counts as blank), then e-mail format; none of them sets
            // IsBusy.
            if (IsBusy)
            {
                return;
            }
            if (UserName == null || UserName.Trim().Length == 0)
            {
                ErrorMessage = AppResources.LabelSignInPageUsernameIsEmpty;
                return;
            }
            if (Password == null || Password.Trim().Length == 0)
            {
                ErrorMessage = AppResources.LabelSignInPagePasswordIsEmpty;
                return;
            }

            if (!UserName.IsEmailAddress())
            {
                ErrorMessage = AppResources.LabelForgotPasswordPageUsernameEmailFormat;
                return;
            }

            ErrorMessage = "";
            IsBusy = true;
            try
            {
                User user = await _http.SignIn(UserName, Password, "VALVADEX");

                await OnSignInSuccess(user);
            }
            catch (Exception e)
            {
                OnSignInFail(e);
            }
        }

        #region Navigators

        /// <summary>
        /// Both links slide in from the bottom and hold IsBusy until navigation completes.
        /// </summary>
        private async void NavigateToLicensePage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromBottom
                },
                "LicensePage");
            IsBusy = false;
        }

        private async void NavigateToForgotPasswordPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam()
                {
                    Transition = TransitionType.SlideFromBottom
                },
                "ForgotPasswordPage");
            IsBusy = false;
        }

        #endregion Navigators

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }

        public override void Destroy()
        {
        }
    }
}
