/*
 * Requests a password reset mail. SendEmail checks that UserName is an email address, asks the
 * server through the shared HttpManager to send the mail, and on success opens ResendEmailPage
 * carrying that address. ErrorMessage is the bound error text, and IsBusy keeps a second tap from
 * starting another request.
 */
using System;
using System.Threading.Tasks;

using Valvadex.Core.Database;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Http;
using Valvadex.Core.Support;
using Valvadex.Core.UserControl;

using Newtonsoft.Json;

using Prism.Commands;
using Prism.Navigation;

namespace Valvadex.Core.ViewModels
{
	public class ForgotPasswordPageViewModel : ViewModelBase<BaseNavigationParam>
	{
		private string _errorMessage;
		HttpManager _http;
		ResendEmailNavigationParam _param;
		public string UserName { get; set; }
		public string ErrorMessage
		{
			get => _errorMessage;
			set => SetProperty(ref _errorMessage, value);
		}

		public ForgotPasswordPageViewModel(INavigationService navigationService)
			: base(navigationService)
		{
			NavigatedToSignInPageCommand = new DelegateCommand(NavigatedToSignInPage);

			SendEmailCommand = new DelegateCommand(SendEmail);
			_http = HttpManager.GetInstance();
		}

		#region -- Public command properties --
		public DelegateCommand NavigatedToSignInPageCommand { get; set; }
		public DelegateCommand SendEmailCommand { get; set; }
		#endregion

		#region -- Private helpers --
		private async void NavigatedToSignInPage()
		{
			await GoBackAsync();
		}

		private async void SendEmail()
		{
			
			if (IsBusy)
				return;
			
			// A format error returns before IsBusy is set, so the user can correct the input and
			// retry at once.
			if (UserName.IsEmailAddress() == false)
			{
				ErrorMessage = AppResources.LabelForgotPasswordPageUsernameEmailFormat;
				return;
			}
			else
			{
				ErrorMessage = "";
			}

			IsBusy = true;
			// Built before the request because NavigateToResendEmailPage reads it from the field
			// rather than taking an argument.
			_param = new ResendEmailNavigationParam() { EmailAddress = UserName, Transition = TransitionType.SlideFromLeft };

			if (await _http.ReqPasswordResetMail(UserName))
			{
				// IsBusy must be cleared first, because NavigateToResendEmailPage returns without
				// navigating while IsBusy is true.
				IsBusy = false;
				NavigateToResendEmailPage();
			}
			else
			{
				ErrorMessage = "E-mail address not founded.";
				IsBusy = false;
			}
		}

		private async void NavigateToResendEmailPage()
		{
			if (IsBusy)
				return;

			IsBusy = true;

			// IsBusy stays set until navigation completes, so repeated taps cannot push the page
			// twice.
			await NavigateAsyncRelative(_param, new string[] { "ResendEmailPage" });
			IsBusy = false;
		}

		protected override Task LoadDataAsync(BaseNavigationParam param)
		{
			return Task.CompletedTask;
		}

		public override void Destroy()
		{
		}
		#endregion
	}
}
