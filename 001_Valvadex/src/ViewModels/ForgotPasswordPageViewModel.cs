/*
 * Drives a forgot-password screen: it checks the entered email, asks the server to send a reset
 * mail, then opens ForgotPasswordCheckEmailPage with the address and shows a toast popup.
 * Validation and server errors go to EmailErrorLabel, while lost connectivity shows the
 * network-off alert. The close and submit commands share _isOnNavigating, so one navigation cannot
 * start while the other is still running.
 */
using BranoLia;
using BranoLia.Support;
using Valvadex.Support.Extensions;
using Valvadex.TextResources;
using Valvadex.UIComponents.PopupPages;
using nexus.core;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Services;
using System;
using System.Reactive.Disposables;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class ForgotPasswordPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
		public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand NavigateToCheckEmailPageCommand { get; set; }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }
        private string _email;

        public string EmailErrorLabel
        {
            get => _emailErrorLabel;
            set => SetProperty(ref _emailErrorLabel, value);
        }
        private string _emailErrorLabel;



        /// <summary>
        /// Set before a navigation is awaited and cleared after it, so a second tap during a
        /// pending navigation returns immediately.
        /// </summary>
        private bool _isOnNavigating = false;
        public ForgotPasswordPageViewModel(
            INavigationService navigationService,
             IPageDialogService pageDialogService
            )
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            CloseCommand = new DelegateCommand(NavigateToGoBack);
            NavigateToCheckEmailPageCommand = new DelegateCommand(NavigateToCheckEmailPage);
        }

        private async void NavigateToGoBack()
        {
            if (_isOnNavigating)
                return;
            _isOnNavigating = true;

            var result = await _navigationService.GoBackAsync();
            if (!result.Success)
            {
            }

            _isOnNavigating = false;
        }

        private async void NavigateToCheckEmailPage()
        {
            // verify the input
            if (Email.IsNullOrEmpty())
            {
                // Each validation failure sets the label and returns before any network work. The
                // empty case reuses a sign-in page resource string.
                EmailErrorLabel = TextResource.SignInPage_LabelUsernameIsEmpty;
                return;
            }
            if (!Email.IsEmailFormat())
            {
                EmailErrorLabel = TextResource.ForgotPasswordPage_LabelUsernameEmailFormat;
                return;
            }

            // The awaits all happen inside this block, so the manager is disposed only after the
            // request, navigation and toast push have finished.
            using (var http = new HttpManager())
            {
                // Checked before the loading indicator appears, so the offline alert is not
                // covered by it.
                if (!http.IsOnNetwork())
                {
                    _pageDialogService.ShowNetworkOffAlert();
                    return;
                }

                // Built up front but pushed only after the request returns without throwing and
                // navigation has been awaited.
                var toast = new ToastPopupPage(TextResource.Common_EmailSentAlert, 2000, "preparerunview_connected.png", 60, false);

                // Disposing this hides the loading indicator on every exit path, including caught
                // exceptions and the early return below.
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(""))
                {
                    try
                    {
                        // Snapshot taken before the await. The navigation parameter uses this
                        // copy, so edits to Email while the request is pending don't change the
                        // address passed on.
                        string email = Email;
                        var response = await http.ReqPasswordResetMail(Email, AppCode.ANS);

                        // Checked only after the reset mail was requested. If a close navigation
                        // is in progress, the method stops without navigating.
                        if (_isOnNavigating)
                        {
                            return;
                        }
                        _isOnNavigating = true;

                        var result = await _navigationService.NavigateAsync("ForgotPasswordCheckEmailPage", new NavigationParameters("email=" + email));
                        if (!result.Success)
                        {
                        }
                        _isOnNavigating = false;

                        // show toast message
                        await PopupNavigation.Instance.PushAsync(toast);
                    }
                    catch (ApiException e)
                    {
                        OnApiException(e);
                    }
                    catch (Exception e)
                    {
                        OnException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Maps two server error codes to label text. Any other ApiException code leaves
        /// EmailErrorLabel unchanged.
        /// </summary>
        private void OnApiException(ApiException e)
        {
            switch (e.ErrorCode)
            {
                case ErrorCode.NoInfo:
                    EmailErrorLabel = TextResource.ForgotPasswordPage_LabelNoLoginInformation;
                    break;
                case ErrorCode.NoValidation:
                    EmailErrorLabel = TextResource.ForgotPasswordPage_LabelEmailNotVerified;
                    break;
            }
        }

        /// <summary>
        /// An HttpRequestException is treated like being offline. Any other exception's message is
        /// shown in the email error label.
        /// </summary>
        private void OnException(Exception e)
        {
            if (e is System.Net.Http.HttpRequestException)
            {
                _pageDialogService.ShowNetworkOffAlert();
            }
            else
            {
                EmailErrorLabel = e.Message;
            }
        }

    }
}
