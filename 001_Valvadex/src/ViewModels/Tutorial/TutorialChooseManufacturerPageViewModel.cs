/*
 * Backs the tutorial step where a manufacturer is picked. Its three commands either leave the
 * modal tutorial after the user confirms a skip, push TutorialChooseProductPage with the tapped
 * Manufacturer under the "Manufacturer" key, or offer to open an external page for users without a
 * device. Skip and Continue share one busy flag, so a repeated tap while a navigation is pending
 * is dropped. The navigation callbacks are empty.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using Valvadex.TextResources;
using Valvadex.Support.Extensions;

namespace Valvadex.ViewModels.Tutorial
{
    public class TutorialChooseManufacturerPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;

        /// <summary>
        /// Set just before navigation begins, so it records the last manufacturer tapped whether or
        /// not the push then succeeds.
        /// </summary>
        private Manufacturer _selectedManufacturer;
        
        public DelegateCommand SkipCommand { get; set; }
        public Command<Manufacturer> ContinueCommand { get; set; }
        public DelegateCommand NoDeviceButtonCommand { get; set; }
        
        public Manufacturer SelectedManufacturer {
            get => _selectedManufacturer;
            set => SetProperty(ref _selectedManufacturer, value);
        }
        
        /// <summary>
        /// Cleared again after the awaited navigation returns; until then Skip and Continue both
        /// return immediately.
        /// </summary>
        private bool _isOnNavigating;

        public TutorialChooseManufacturerPageViewModel(
            INavigationService navigationService, 
            IPageDialogService pageDialogService
        ) {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            SkipCommand = new DelegateCommand(Skip);
            ContinueCommand = new Command<Manufacturer>(NavigateToChooseProductPage);
            NoDeviceButtonCommand = new DelegateCommand(NoDeviceButtonPressed);
        }
        
        /// <summary>
        /// The flag is tested before the confirmation dialog but set only after a yes, so
        /// cancelling leaves both commands usable.
        /// </summary>
        private async void Skip() {
            if (_isOnNavigating) return;
            
            var isConfirmedSkip = await _pageDialogService.ShowTutorialSkipAlert();
            if (!isConfirmedSkip) return;

            _isOnNavigating = true;
            await _navigationService.GoBackAsync(useModalNavigation: true);
            _isOnNavigating = false;
        }
        /// <summary>
        /// The product page's OnNavigatingTo reads this value under the same "Manufacturer" key, so
        /// the key string must match on both sides.
        /// </summary>
        private async void NavigateToChooseProductPage(Manufacturer manufacturer) {
            if (_isOnNavigating) return;

            _isOnNavigating = true;
            
            SelectedManufacturer = manufacturer;
            var navigationParameter = new NavigationParameters {
                { "Manufacturer", manufacturer }
            };
            
            await _navigationService.NavigateAsync("TutorialChooseProductPage", parameters: navigationParameter, useModalNavigation: false);
            
            _isOnNavigating = false;
        }
        
        /// <summary>
        /// Not guarded by the busy flag; only the accept answer (true) opens the external page, and
        /// cancel does nothing.
        /// </summary>
        private async void NoDeviceButtonPressed() {
            bool result = await _pageDialogService.DisplayAlertAsync(
                TextResource.Common_DialogDeviceRequiredTitle,
                TextResource.Common_DialogDeviceRequiredContent,
                TextResource.Common_DialogDeviceRequiredLearnMore,
                TextResource.Common_Cancel
            );
            if (result) {
                Device.OpenUri(new System.Uri("https://valvadex.example"));
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters) {
        }

        public void OnNavigatedTo(INavigationParameters parameters) {
        }
    }
}
