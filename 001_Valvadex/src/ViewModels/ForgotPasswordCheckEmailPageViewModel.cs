/*
 * Backs the screen shown after a password-reset mail has been requested. It keeps the email
 * address passed in through navigation, lets the user ask for the mail again, and closes itself as
 * a modal.
 */
using System;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.UIComponents.PopupPages;
using Xamarin.Forms;
using Acr.UserDialogs;
using BranoLia;
using Rg.Plugins.Popup.Services;

namespace Valvadex.ViewModels
{
    public class ForgotPasswordCheckEmailPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;

        private string _email;

        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand ResendCommand { get; set; }

        // Navigation 처리 함수
        // 연속터치에 대응하여 네비게이션 완료까지 추가 네비게이션을 막는다.
        private bool _isOnNavigating = false;

        public ForgotPasswordCheckEmailPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            CloseCommand = new DelegateCommand(NavigateToGoBack);
            ResendCommand = new DelegateCommand(Resend);
        }
        private async void NavigateToGoBack()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            await _navigationService.GoBackAsync(null, useModalNavigation: true);

            _isOnNavigating = false;
        }

        private async void Resend()
        {
            // The toast is created here but shown only after the request finishes, while the
            // loading indicator covers the request itself.
            var toast = new ToastPopupPage(Valvadex.TextResources.TextResource.Common_EmailSentAlert, 2000, "preparerunview_connected.png");

            using (var loading = UserDialogs.Instance.Loading())
            {
                using (var http = new HttpManager())
                {
                    // _email comes from OnNavigatedTo. The loading indicator and the HTTP manager
                    // are both disposed once the request finishes.
                    await http.ReqPasswordResetMail(_email, BranoLia.Support.AppCode.ANS);
                }
            }

            await PopupNavigation.PushAsync(toast);
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Kept for Resend, which sends the reset mail to this address.
            _email = parameters.GetValue<string>("email");
        }
    }
}
