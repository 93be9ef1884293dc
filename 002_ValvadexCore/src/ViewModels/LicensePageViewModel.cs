/*
 * Backs the license screen with two commands, one that opens PrivacyPolicyPage relative to the
 * current page and one that goes back; it loads no data and has nothing to release.
 */
using Valvadex.Core.NavigationParams;
using Prism.Commands;
using Prism.Navigation;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
    public class LicensePageViewModel : ViewModelBase<BaseNavigationParam>
    {
        public DelegateCommand NavigateToPrivacyPolicyPageCommand { get; private set; }
        
        public DelegateCommand NavigateToBeforePageCommand { get; private set; }


        public LicensePageViewModel(INavigationService navigationService) : base(navigationService)
        {
            NavigateToPrivacyPolicyPageCommand = new DelegateCommand(NavigateToPrivacyPolicyPage);
            NavigateToBeforePageCommand = new DelegateCommand(NavigateToBeforePage);
        }

        private void NavigateToPrivacyPolicyPage()
        {
            NavigateAsyncRelative(null, new[] {"PrivacyPolicyPage"});
        }

        private void NavigateToBeforePage()
        {
            GoBackAsync();
        }

        /// <summary>
        /// Completes at once, because this page has nothing to load.
        /// </summary>
        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }

        public override void Destroy()
        {
        }
    }
}
