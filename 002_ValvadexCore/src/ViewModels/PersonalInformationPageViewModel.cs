/*
 * Handles the personal information page's two buttons: one pushes SignUpPage relative to the
 * current page and the other goes back. There is no data to load and nothing to release.
 */
using Prism.Commands;
using Prism.Navigation;
using Valvadex.Core.NavigationParams;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
    public class PersonalInformationPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public DelegateCommand NavigateToSignUpPageCommand { get; private set; }
        public DelegateCommand NavigateToBeforePageCommand { get; private set; }

        public PersonalInformationPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            NavigateToSignUpPageCommand = new DelegateCommand(NavigateToSignUpPage);
            NavigateToBeforePageCommand = new DelegateCommand(NavigateToBeforePage);
        }

        private void NavigateToSignUpPage()
        {
            // The navigation task is not awaited, so the command returns as soon as navigation
            // starts.
            NavigateAsyncRelative(
                parameters: null,
                "SignUpPage");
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
