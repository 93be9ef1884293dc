/*
 * Backs the start screen, whose commands open sign-in, sign-up and the legal text pages. Sign-up
 * goes through a terms popup: SignUpCommand only sets IsPopupVisible, then CancelCommand hides it
 * again or NavigateToSignUpPageCommand moves on to account creation. Each navigation runs under a
 * loading overlay that closes when the awaited navigation returns.
 */
using System;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;

namespace Valvadex.ViewModels
{
    public class StartPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;

        /// <summary>
        /// Drives the sign-up terms popup. It starts hidden and is set only by ShowSignUpTermsPopup
        /// and Cancel.
        /// </summary>
        private bool _isPopupVisible;

        public DelegateCommand LoginCommand { get; set; }
        public DelegateCommand SignUpCommand { get; set; }
        public DelegateCommand TermsAndConditionsCommand { get; set; }
        public DelegateCommand PrivacyPolicyCommand { get; set; }
        public DelegateCommand AgreementPersonalInformationCommand { get; set; }
        public DelegateCommand CancelCommand { get; set; }
        public DelegateCommand LegalPrivacyPageCommand { get; set; }
        public DelegateCommand NavigateToSignUpPageCommand { get; set; }

        public bool IsPopupVisible
        {
            get => _isPopupVisible;
            set => SetProperty(ref _isPopupVisible, value);
        }

        public StartPageViewModel(
            INavigationService navigationService,
            IUserDialogs userDialog)
        {
            _navigationService = navigationService;
            _userDialog = userDialog;

            LoginCommand = new DelegateCommand(NavigateToSignInPage);
            // Sign-up does not navigate directly. It opens the terms popup, from which
            // NavigateToSignUpPageCommand continues.
            SignUpCommand = new DelegateCommand(ShowSignUpTermsPopup);
            TermsAndConditionsCommand = new DelegateCommand(NavigateToTermsAndConditionPage);
            PrivacyPolicyCommand = new DelegateCommand(NavigateToPrivacyPolicyPage);
            AgreementPersonalInformationCommand = new DelegateCommand(NavigateToPersonalInformationCommand);
            LegalPrivacyPageCommand = new DelegateCommand(NavigateToLegalPrivacyPage);
            CancelCommand = new DelegateCommand(Cancel);
            NavigateToSignUpPageCommand = new DelegateCommand(NavigateToSignUpPage);

            IsPopupVisible = false;
        }

        private async void NavigateToSignInPage()
        {
            // The overlay is disposed when the using block ends, so it closes whether the
            // navigation succeeds or not.
            using (UserDialogs.Instance.Loading(""))
            {
                var result = await _navigationService.NavigateAsync("SignInPage");
                if (!result.Success)
                {
                }

                ;
            }
        }

        private void ShowSignUpTermsPopup()
        {
            IsPopupVisible = true;
        }

        //When click the link navigate to the text page
        private async void NavigateToTermsAndConditionPage()
        {
            // The IsCloseMenuVisible flag is passed to each legal text page, which can read it
            // when it is navigated to.
            var navigationParam = new NavigationParameters {{"IsCloseMenuVisible", true}};
            using (UserDialogs.Instance.Loading(""))
            {
                var result = await _navigationService.NavigateAsync("TermsAndConditionPage", navigationParam);
                if (!result.Success)
                {
                }

                ;
            }
        }

        private async void NavigateToPrivacyPolicyPage()
        {
            var navigationParam = new NavigationParameters {{"IsCloseMenuVisible", true}};
            using (UserDialogs.Instance.Loading(""))
            {
                var result = await _navigationService.NavigateAsync("PrivacyPolicyPage", navigationParam);
                if (!result.Success)
                {
                }

                ;
            }
        }

        private async void NavigateToPersonalInformationCommand()
        {
            var navigationParam = new NavigationParameters {{"IsCloseMenuVisible", true}};
            using (UserDialogs.Instance.Loading(""))
            {
                // Opens the page that loads the agreement text for sharing and transferring
                // personal information.
                var result = await _navigationService.NavigateAsync("TransferPersonalInfoPage", navigationParam);
                if (!result.Success)
                {
                }

                ;
            }
        }

        private async void NavigateToLegalPrivacyPage()
        {
            var navigationParam = new NavigationParameters {{"IsCloseMenuVisible", true}};

            using (UserDialogs.Instance.Loading(""))
            {
                // The third argument requests modal navigation, so the legal page opens inside its
                // own RootNavigationPage instead of on the current stack.
                var result =
                    await _navigationService.NavigateAsync("RootNavigationPage/LegalPrivacyPage", navigationParam, true);
                if (!result.Success)
                {
                }

                ;
            }
        }

        private void Cancel()
        {
            // Hides the terms popup without navigating, leaving the user on the start screen.
            IsPopupVisible = false;
        }

        private async void NavigateToSignUpPage()
        {
            using (UserDialogs.Instance.Loading(""))
            {
                // Reached only from the terms popup, after the user has seen the agreement links.
                var result = await _navigationService.NavigateAsync("SignUpAccountPage");
                if (!result.Success)
                {
                }

                ;
            }
        }
    }
}
