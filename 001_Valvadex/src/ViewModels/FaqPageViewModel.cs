/*
 * Keeps the injected navigation service and exposes no bindable properties or commands.
 */
using BranoLia;
using BranoLia.Support;
using Prism.Navigation;

namespace Valvadex.ViewModels
{
    public class FaqPageViewModel
    {
        private readonly INavigationService _navigationService;

        public FaqPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }
    }
}
