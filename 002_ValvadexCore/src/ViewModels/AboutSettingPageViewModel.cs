/*
 * Backs the about-settings page, which has a single back command that pops the navigation stack,
 * no data to load and nothing to release on Destroy.
 */
using Valvadex.Core.NavigationParams;
using Prism.Commands;
using Prism.Navigation;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{

    public class AboutSettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {

        public AboutSettingPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Command
            this.NavigateToBackCommand = new DelegateCommand(this.NavigateToBack);
        }

        /// <summary>
        /// Navigate to before page command
        /// </summary>
        public DelegateCommand NavigateToBackCommand { get; set; }

        /// <summary>
        /// Navigate to before page
        /// </summary>
        private async void NavigateToBack()
        {
            // Unlike the account and age pages, there is no IsBusy guard here, so each tap starts
            // its own back navigation.
            await GoBackAsync();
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
