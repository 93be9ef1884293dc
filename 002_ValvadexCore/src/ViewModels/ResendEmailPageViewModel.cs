/*
 * Backs the resend-email page. LoadDataAsync takes the email address from
 * ResendEmailNavigationParam, and SendEmail asks the shared HttpManager to send a password reset
 * mail to that address. A second command returns to the sign-in page through absolute navigation.
 * IsBusy keeps either command from starting while another is in progress.
 */
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Services.Http;
using Prism.Commands;
using Prism.Navigation;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    public class ResendEmailPageViewModel : ViewModelBase<ResendEmailNavigationParam>
    {
        public DelegateCommand NavigatedToSignInPageCommand { get; set; }
        public DelegateCommand SendEmailCommand { get; set; }

        /// <summary>
        /// Email address taken from the navigation parameter; it stays null if LoadDataAsync
        /// received a different parameter type.
        /// </summary>
        private string _userName;

        private HttpManager _http;

        public ResendEmailPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            NavigatedToSignInPageCommand = new DelegateCommand(NavigatedToSignInPage);
            SendEmailCommand = new DelegateCommand(SendEmail);

            _http = HttpManager.GetInstance();
        }

        private async void NavigatedToSignInPage()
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

        private async void SendEmail()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // Either result only clears IsBusy; no message is set from here.
            if (await _http.ReqPasswordResetMail(_userName))
            {
                IsBusy = false;
            }
            else
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The pattern match runs inside Task.Run and sets the address only for a
        /// ResendEmailNavigationParam.
        /// </summary>
        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                switch (param)
                {
                    case ResendEmailNavigationParam resendEmailNavigationParam:
                        _userName = resendEmailNavigationParam.EmailAddress;
                        break;
                }
            });
        }

        public override void Destroy()
        {

        }
    }
}
