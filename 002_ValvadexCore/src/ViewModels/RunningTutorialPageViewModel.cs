/*
 * Backs the tutorial page that the running screen opens on first run; it loads nothing, has
 * nothing to release, and its one command goes back to the previous page.
 */
using Valvadex.Core.NavigationParams;
using Prism.Commands;
using Prism.Navigation;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
    public class RunningTutorialPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        #region Properties
        public DelegateCommand NavigateToBackCommand { get; set; }
        #endregion Properties

        #region Constructor
        public RunningTutorialPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
        }

        #endregion Constructor

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.CompletedTask;
        }

        public override void Destroy()
        {
        }

        #region Navigators
        /// <summary>
        /// Navigation
        /// </summary>
        public void NavigateToBack()
        {
            // The returned task is not awaited, so the command returns before the back navigation
            // finishes.
            GoBackAsync();
        }
        #endregion Navigators

    }
}
