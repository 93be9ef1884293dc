/*
 * First tutorial step, offering Continue and Skip. Continue pushes the manufacturer choice page;
 * Skip asks the user to confirm and then goes back. One shared flag drops taps while either
 * navigation is awaited.
 */
using System;
using Valvadex.Support.Extensions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;

namespace Valvadex.ViewModels.Tutorial
{
    public class TutorialHowToConnectPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private bool _isOnNavigating = false;

        public DelegateCommand SkipCommand { get; set; }
        public DelegateCommand ContinueCommand { get; set; }

        public TutorialHowToConnectPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            SkipCommand = new DelegateCommand(Skip);
            ContinueCommand = new DelegateCommand(NavigateToTutorialChooseProductPage);
        }

        private async void Skip()
        {
            if (_isOnNavigating)
            {
                return;
            }

            // ShowTutorialSkipAlert yields whether the user agreed; on a no, the method returns
            // without touching the flag.
            if (!await _pageDialogService.ShowTutorialSkipAlert())
            {
                return;
            }

            _isOnNavigating = true;
            await _navigationService.GoBackAsync(null, true);
            _isOnNavigating = false;
        }

        private async void NavigateToTutorialChooseProductPage()
        {
            if (_isOnNavigating)
            {
                return;
            }

            _isOnNavigating = true;
            // The target is the manufacturer choice page, with no parameters; the flag is cleared
            // only after navigation completes.
            await _navigationService.NavigateAsync("TutorialChooseManufacturerPage", null, false);
            _isOnNavigating = false;
        }
    }
}
