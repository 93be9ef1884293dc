/*
 * Last tutorial step: Done goes back once, and a flag drops taps made while the navigation is
 * pending.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;

namespace Valvadex.ViewModels.Tutorial
{
    public class TutorialEndTutorialPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private bool _isOnNavigating = false;

        public DelegateCommand DoneCommand { get; set; }

        public TutorialEndTutorialPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            DoneCommand = new DelegateCommand(GoBackAsync);
        }
        private async void GoBackAsync()
        {
            if (_isOnNavigating)
            {
                return;
            }

            _isOnNavigating = true;
            // The flag is cleared after the await whatever the result, so Done works again if the
            // page is still shown.
            var navigationResult = await _navigationService.GoBackAsync(null, true);
            _isOnNavigating = false;
        }
    }
}
