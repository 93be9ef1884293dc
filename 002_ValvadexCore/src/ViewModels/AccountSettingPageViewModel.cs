/*
 * Drives the account settings page: it shows the stored user's id, goes back, opens the
 * change-password page, asks the server to send a verification email, and deletes the account.
 * Every command except the confirmation prompt goes through the shared IsBusy flag, so a second
 * tap while an action is pending is ignored. Each action opens its own Realm instance to read the
 * current user. Account deletion asks for confirmation first and calls the server through the
 * HttpManager singleton. Only a non-null server response wipes the local Realm and moves to the
 * sign-in page; any failure is shown in an alert.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Exception;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Valvadex.Core.UserControl;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{

    public class AccountSettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        // Http Service
        private HttpManager _http;

        // Username
        private string _username;

        /// <summary>
        /// LoadDataAsync fills this with the stored user's Id, while the server calls in this class
        /// send the user's UUID.
        /// </summary>
        public string Username
        {
            get { return this._username; }
            set { this.SetProperty(ref this._username, value); }
        }

        // Verify Message
        private string _verifyMessage;

        public string VerifyMessage
        {
            get { return this._verifyMessage; }
            set { this.SetProperty(ref this._verifyMessage, value); }
        }

        /// <summary>
        /// Navigate to before page command
        /// </summary>
        public DelegateCommand NavigateToBackCommand { get; set; }

        /// <summary>
        /// Navigate to edit password command
        /// </summary>
        public DelegateCommand NavigateToChangePasswordCommand { get; set; }

        /// <summary>
        /// Delete account command
        /// </summary>
        public DelegateCommand DeleteAccountCommand { get; set; }

        /// <summary>
        /// Email verification
        /// </summary>
        public DelegateCommand EmailVerificationCommand { get; set; }

        /// <summary>
        /// Dialog service 
        /// </summary>
        private readonly IPageDialogService _dialogService;


        public AccountSettingPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            // Set dialog service
            _dialogService = dialogService;

            // Command
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
            NavigateToChangePasswordCommand = new DelegateCommand(NavigateToChangePassword);
            DeleteAccountCommand = new DelegateCommand(DeleteAccount);
            EmailVerificationCommand = new DelegateCommand(EmailVerification);

            // Get http service
            _http = HttpManager.GetInstance();
        }


        /// <summary>
        /// Navigate to before page
        /// </summary>
        private async void NavigateToBack()
        {
            // IsBusy is set before the await and cleared after it, so a second tap is dropped
            // while the back navigation runs.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await GoBackAsync();
            IsBusy = false;
        }



        /// <summary>
        /// Navigate to Change Password Page
        /// </summary>
        private async void NavigateToChangePassword()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await NavigateAsyncRelative(new BaseNavigationParam(), "ChangePasswordSettingPage");
            IsBusy = false;
        }

        /// <summary>
        /// Navigate to SignIn Page
        /// </summary>
        private async void NavigateToSignInPage()
        {
            // DeleteAccount calls this without awaiting it. This reset of IsBusy therefore runs
            // after the absolute navigation, separately from DeleteAccount's finally block.
            await NavigateAsyncAbsolute(new BaseNavigationParam { Transition = TransitionType.SlideFromBottom }, "SignInPage");
            IsBusy = false;
        }


        /// <summary>
        /// Delete Account Using Id
        /// </summary>
        private async void DeleteAccount()
        {
            // If select no
            if (!await _dialogService.DisplayAlertAsync(AppResources.AlertMessageDeleteAccountTitle, AppResources.AlertMessageDeleteAccountContent, AppResources.AlertMessageConfirm, AppResources.AlertMessageClose))
            {
                return;
            }
            // The confirmation dialog comes before this busy check, so it can open while another
            // command is running; only the deletion itself is guarded.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // One Realm instance covers reading the UUID, the server call and the local Clear. It
            // is disposed only after the finally block.
            using (var realm = Realm.GetInstance())
            {
                try
                {
                    // Delete in server db
                    if (await _http.DeleteUser(realm.GetUser().UUID) != null)
                    {
                        // Delete local data
                        realm.Clear();
                        // Navigate to Sign in screen.
                        NavigateToSignInPage();
                    }
                    else
                    {
                        // A null response is turned into an exception so that it reaches the same
                        // alert as network or server errors, showing this message.
                        throw new AccountNotFoundedException("Failed to delete account from server.");
                    }
                }
                catch (Exception ex)
                {
                    // The exception's Message is shown as it is, with only a close button. The
                    // user stays on this page.
                    await _dialogService.DisplayAlertAsync(AppResources.AlertMessageDeleteAccountTitle, ex.Message, AppResources.AlertMessageClose);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Request email verification
        /// </summary>
        private async void EmailVerification()
        {
            // The VerifyUserEmail response is not inspected. Because there is no try/finally,
            // IsBusy is cleared only when the call returns without throwing.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            using (var realm = Realm.GetInstance())
            {
                await _http.VerifyUserEmail(realm.GetUser().UUID);
            }
            IsBusy = false;
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            // The work runs on a thread-pool thread and opens its own Realm there, because Realm
            // instances are bound to the thread that opened them.
            return Task.Run(() =>
            {
                using (var realm = Realm.GetInstance())
                {
                    Username = realm.GetUser().Id;
                }
            });
        }

        public override void Destroy()
        {
        }
    }
}
