/*
 * Backs a license agreement page whose commands each push one policy or agreement page through the
 * Prism navigation service, or move on to account sign-up. The five document commands share one
 * _isOnNavigating flag, so while any of them is awaiting navigation, taps on any of them are
 * dropped. Navigation results are awaited, but their outcome changes no state here.
 */
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Commands;
using Acr.UserDialogs;
using Xamarin.Forms;
using Valvadex.Views;

namespace Valvadex.ViewModels
{
    public class LicenseAgreementPageViewModel : BindableBase
    {
        /// <summary>
        /// Supplied through the constructor and used for every page push. The target is looked up
        /// by the string from nameof, so each page must be registered under its class name.
        /// </summary>
        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;

        public DelegateCommand TermsAndConditionsCommand {get; set;}
        public DelegateCommand PrivacyPolicyCommand {get; set;}
        public DelegateCommand PersonalInformationTransferCommand {get; set;}
        public DelegateCommand SensitivePersonalInformationCommand {get; set;}
        public DelegateCommand PersonalLocationInformationCommand {get; set;}

        public DelegateCommand NavigateToSignUpAccountPageCommand {get; set;}

        /// <summary>
        /// Shared guard for the five document commands. It is true from just before NavigateAsync
        /// is called until its task completes, so a tap during a page transition returns at once.
        /// </summary>
        private bool _isOnNavigating = false;

        //ビルドを区別するために、ソウルフィットの場合はtrueを返す
        public bool IsSoulFit => true;

        /// <summary>
        /// Each command wraps a parameterless handler with no CanExecute check, so the commands
        /// stay enabled and repeat taps are filtered inside the handlers.
        /// </summary>
        public LicenseAgreementPageViewModel( INavigationService navigationService, IUserDialogs userDialogs)
        {
            _navigationService = navigationService;
            _userDialog = userDialogs;

            TermsAndConditionsCommand = new DelegateCommand(NavigateToTermsAndConditionPage);
            PrivacyPolicyCommand = new DelegateCommand(NavigateToPrivacyPolicyPage);
            PersonalInformationTransferCommand = new DelegateCommand(NavigateToTransferPersonalInfoPage);
            SensitivePersonalInformationCommand = new DelegateCommand(NavigateToPersonalSensitiveInfoPage);
            PersonalLocationInformationCommand = new DelegateCommand(NavigateToPersonalLocationInfoPage);

            NavigateToSignUpAccountPageCommand = new DelegateCommand(NavigateToSignUpAccountPage);
        }

        private async void NavigateToTermsAndConditionPage()
        {
            // If TermsAndConditionsCommand fires twice quickly, the first call sets the flag and
            // awaits. The second sees true and returns, so only one TermsAndConditionPage is
            // pushed.
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync(nameof(TermsAndConditionPage));
            if (result.Success == false)
            {
            }
            // Cleared after the await whether or not navigation succeeded, so the next tap works
            // again.
            _isOnNavigating = false;
        }

        private async void NavigateToPrivacyPolicyPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync(nameof(PrivacyPolicyPage));
            if (result.Success == false)
            {
            }
            _isOnNavigating = false;
        }

        private async void NavigateToTransferPersonalInfoPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync(nameof(TransferPersonalInfoPage));
            if (result.Success == false)
            {
            }

            _isOnNavigating = false;
        }

        private async void NavigateToPersonalSensitiveInfoPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync(nameof(PersonalSensitiveInfoPage));
            if (result.Success == false)
            {
            }

            _isOnNavigating = false;
        }

        private async void NavigateToPersonalLocationInfoPage()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.NavigateAsync(nameof(PersonalLocationInfoPage));
            if (result.Success == false)
            {
            }

            _isOnNavigating = false;
        }

        private async void NavigateToSignUpAccountPage()
        {
            // This handler does not check _isOnNavigating. Instead it shows a loading dialog,
            // which the using block disposes, and so hides, once NavigateAsync completes.
            using (Acr.UserDialogs.UserDialogs.Instance.Loading(""))
            {
                //ページを遷移する
                var result = await _navigationService.NavigateAsync(nameof(SignUpAccountPage));
                if (result.Success == false)
                {
                }
            }
        }
    }
}
