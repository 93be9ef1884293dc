/*
 * Drives the privacy policy page. One command pushes PersonalInformationPage relative to the
 * current page, and the other returns to the previous page. Loading completes at once, and Destroy
 * has nothing to release.
 */
using Prism.Commands;
using Prism.Navigation;
using Valvadex.Core.NavigationParams;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
    public class PrivacyPolicyPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public DelegateCommand NavigateToPersonalInformationPageCommand { get; private set; }
        public DelegateCommand NavigateToBeforePageCommand { get; private set; }

        public PrivacyPolicyPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            NavigateToPersonalInformationPageCommand = new DelegateCommand(NavigateToPersonalInformationPage);
            NavigateToBeforePageCommand = new DelegateCommand(NavigateToBeforePage);
        }

        private void NavigateToPersonalInformationPage()
        {
            // Relative navigation keeps this page on the stack beneath PersonalInformationPage;
            // the task is not awaited.
            NavigateAsyncRelative(
                parameters: null,
                "PersonalInformationPage");
        }

        private void NavigateToBeforePage()
        {
            GoBackAsync();
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }

        public override void Destroy()
        {

        }
    }
}
