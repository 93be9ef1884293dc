/*
 * Lets a user set a new password with a reset token. LoadDataAsync stores the token from the
 * navigation parameter, and ChangePassword validates the two entries. It then sends the token and
 * new password through the shared HttpManager. Success leads back to the sign-in page, while a
 * null result or any exception shows the same expired-key message. IsBusy keeps either command
 * from starting while another is running.
 */
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Prism.Commands;
using Prism.Navigation;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    public class PasswordResetPageViewModel : ViewModelBase<PasswordResetNavigationParam>
    {
        public DelegateCommand NavigateToSignInPageCommand { get; set; }
        public DelegateCommand ChangePasswordCommand { get; set; }

        private string _errorMessage;
        /// <summary>
        /// Bound error text. It is set through SetProperty so the view updates, and it is cleared
        /// to an empty string once validation passes.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }

            set
            {
                SetProperty(ref _errorMessage, value);
            }
        }

        /// <summary>
        /// Plain auto-properties without change notification: the view writes them and
        /// ChangePassword reads them.
        /// </summary>
        public string Password { get; set; }
        public string PasswordConfirm { get; set; }

        private string _userName;
        private string _password;
        /// <summary>
        /// Reset token copied from PasswordResetNavigationParam in LoadDataAsync; it stays null if
        /// no such parameter arrives.
        /// </summary>
        private string _token;

        private HttpManager _http;

        public PasswordResetPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            NavigateToSignInPageCommand = new DelegateCommand(NavigateToSignInPage);
            ChangePasswordCommand = new DelegateCommand(ChangePassword);

            _http = HttpManager.GetInstance();
        }

        private async void NavigateToSignInPage()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            await NavigateAsyncAbsolute(
                parameters: null,
                "root",
                "SignInPage");

            IsBusy = false;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one message shows. The order
        /// is an empty or whitespace-only password, then an empty confirmation, then PasswordCheck
        /// on the pair.
        /// </summary>
        private async void ChangePassword()
        {
            if (IsBusy)
            {
                return;
            }

            if (Password == null || Password.Trim().Length == 0)
            {
                ErrorMessage = AppResources.LabelPasswordResetPagePasswordIsEmpty;
                return;
            }

            if (PasswordConfirm == null || PasswordConfirm.Trim().Length == 0)
            {
                ErrorMessage = AppResources.LabelPasswordResetPageVerifyPasswordIsEmpty;
                return;
            }

            if (!Support.StringExtension.PasswordCheck(Password, PasswordConfirm))
            {
                ErrorMessage = AppResources.LabelPasswordResetPagePasswordMustMatch;
                return;
            }

            ErrorMessage = "";
            IsBusy = true;


            try
            {
                if (await _http.UpdateUser(_token, Password) != null)
                {
                    // IsBusy must be cleared first, because NavigateToSignInPage returns
                    // immediately while it is true.
                    IsBusy = false;
                    NavigateToSignInPage();
                }
                else
                {
                    IsBusy = false;
                    ErrorMessage = AppResources.LabelPasswordResetPageKeyExpired;
                }
            }
            catch (Exception)
            {
                IsBusy = false;
                ErrorMessage = AppResources.LabelPasswordResetPageKeyExpired;
            }
        }

        /// <summary>
        /// Only a PasswordResetNavigationParam sets the token; any other parameter type leaves it
        /// unchanged.
        /// </summary>
        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                switch (param)
                {
                    case PasswordResetNavigationParam passwordResetNavigationParam:
                        _token = passwordResetNavigationParam.Token;
                        break;
                }
            });
        }

        public override void Destroy()
        {

        }
    }
}
