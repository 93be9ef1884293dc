/*
 * Registers a new account from an email-style username and a password entered twice, then signs in
 * with the same credentials and moves to SignUpDetailPage. SignUp runs the field checks in a fixed
 * order and stops at the first failure, showing its label in ErrorMessage. Only after all checks
 * pass does it set IsBusy and call the server. A user returned by sign-in is written to a freshly
 * cleared Realm, while an exception's message is shown on the page. NavigateToSignInPage instead
 * resets to SignInPage with an absolute route.
 */
using System;
using System.Threading.Tasks;
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Prism.Commands;
using Prism.Navigation;
using Realms;
using Settings = Valvadex.Services.Preferences.PreferencesHelper;

namespace Valvadex.Core.ViewModels
{
    public class SignUpPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public string PasswordCheck
        {
            get => _passwordCheck;
            set => SetProperty(ref _passwordCheck, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public DelegateCommand SignUpCommand { get; private set; }
        
        public DelegateCommand NavigateToSignInPageCommand { get; private set; }

        private string _errorMessage;

        private string _userName;

        private string _password;

        private string _passwordCheck;
        
        private readonly HttpManager _http;
        
        private V1UserInsert _userInsert;

        public SignUpPageViewModel(INavigationService navigationService) 
            : base(navigationService)
        {
            NavigateToSignInPageCommand = new DelegateCommand(NavigateToSignInPage);
            SignUpCommand = new DelegateCommand(SignUp);
            _http = HttpManager.GetInstance();
        }
        
        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }
        
        public override void Destroy()
        {
            
        }

        private async void OnSignUpSuccess(User user)
        {
            /* Realm 초기화하고 RealmObject 저장 */
            using (var realm = Realm.GetInstance())
            {
                /* 계정을 바꿨으면 DB clear */
                RealmUtilExtension.Clear(realm);
                // Clearing first leaves only this account's records in Realm, and the typed
                // UserName is stored alongside the returned user.
                RealmUserExtension.SaveUser(realm, user, UserName);
            }
            
            /* Navigation to SignUpDetailPage */
            await NavigateAsyncRelative(parameters: null, pages: "SignUpDetailPage");
        
            IsBusy = false;
        }

        private void OnSignUpFail(Exception error)
        {
            // The raw exception text from the failed sign-up or sign-in is shown as it is.
            ErrorMessage = error.Message;
        
            IsBusy = false;
        }
        
        private async void NavigateToSignInPage()
        {
            /*
             * Navigation to SignInPage
             */
            await NavigateAsyncAbsolute(parameters: null, pages: "SignInPage");

            IsBusy = false;
        }

        private async void SignUp()
        {
            if (IsBusy)
            {
                return;
            }

            // Trim is used only for the emptiness test; the untrimmed UserName and Password are
            // what get sent.
            if (UserName == null || UserName.Trim().Length == 0)
            {
                ErrorMessage = AppResources.LabelSignUpErrorUsernameIsEmpty;
                return;
            }

            if (Password == null || Password.Trim().Length == 0)
            {
                ErrorMessage = AppResources.LabelSignUpErrorPasswordIsEmpty;
                return;
            }

            if (PasswordCheck == null || PasswordCheck.Trim().Length == 0)
            {
                ErrorMessage = AppResources.LabelSignUpErrorVerifyPasswordIsEmpty;
                return;
            }

            // The format and match checks run only after all three fields are known to be
            // non-empty, so neither extension receives a null.
            if (!UserName.IsEmailAddress())
            {
                ErrorMessage = AppResources.LabelSignUpErrorUsernameMustBeEmail;
                return;
            }

            if (!Password.PasswordCheck(PasswordCheck))
            {
                ErrorMessage = AppResources.LabelSignUpErrorPasswordNotMatch;
                return;
            }

            /* Loading... */
            IsBusy = true;

            // The previous error text is cleared only once validation passes and the request
            // starts.
            ErrorMessage = "";

            _userInsert = new V1UserInsert
            {
                Id = UserName,
                Password = Password,
                Name = "",
                Type = "VALVADEX"
            };

            try
            {
                /*
                 * Http request
                 */
                User user = await _http.SignUp(_userInsert);
                // A non-null sign-up result is replaced by the user from an immediate sign-in with
                // the same credentials and the "VALVADEX" type.
                if (user != null)
                {
                    user = await _http.SignIn(UserName, Password, "VALVADEX");
                }

                // A null from either call ends the attempt with no message and only clears IsBusy,
                // so the button works again.
                if (user == null)
                {
                    IsBusy = false;
                    return;
                }

                /* Success */
                OnSignUpSuccess(user);
            }
            catch (Exception error)
            {
                // Exceptions from either request land here, and the handler clears IsBusy.
                OnSignUpFail(error);
            }
        }
    }
}
