/*
 * Backs the tutorial step where a product type is picked for the manufacturer chosen on the
 * previous page. OnNavigatingTo reads the "Manufacturer" parameter before the page appears and
 * routes it through SelectedManufacturer, which toggles the two flags deciding whether the JVC or
 * SOUL cards are shown. Continue pushes TutorialConnectDevicePage with the tapped ProductType
 * under "ProductType". Skip leaves the modal tutorial after confirmation, and a busy flag drops
 * repeated taps while either navigation is pending.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Valvadex.TextResources;
using Valvadex.Support.Extensions;
using Xamarin.Forms;

namespace Valvadex.ViewModels.Tutorial
{
    public class TutorialChooseProductPageViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        
        private Manufacturer _selectedManufacturer;
        
        public DelegateCommand SkipCommand { get; set; }
        public Command<ProductType> ContinueCommand { get; set; }
        public DelegateCommand NoDeviceButtonCommand { get; set; }
        
        private bool _isOnNavigating;

        /// <summary>
        /// Visibility flags for the two card groups. The constructor starts them as JVC shown and
        /// SOUL hidden, and afterwards only the SelectedManufacturer setter changes them.
        /// </summary>
        private bool _isJVCVisible;
        
        public bool IsJVCVisible
        {
            get => _isJVCVisible;
            set => SetProperty(ref _isJVCVisible, value);
        }
        
        private bool _isSOULVisible;
        public bool IsSOULVisible
        {
            get => _isSOULVisible;
            set => SetProperty(ref _isSOULVisible, value);            
        }
        
        /// <summary>
        /// The switch runs on every set, even when SetProperty finds the value unchanged; any enum
        /// value other than JVC or SOUL leaves both flags as they were. Example: setting SOUL
        /// yields IsSOULVisible true and IsJVCVisible false.
        /// </summary>
        public Manufacturer SelectedManufacturer {
            get => _selectedManufacturer;
            set {
                SetProperty(ref _selectedManufacturer, value);
                switch(_selectedManufacturer)
                {
                    case Manufacturer.JVC:
                        IsJVCVisible = true;
                        IsSOULVisible = false;
                    break;
                    case Manufacturer.SOUL:
                        IsSOULVisible = true;
                        IsJVCVisible = false;
                    break;
                }
            }
        }

        public TutorialChooseProductPageViewModel(
            INavigationService navigationService, 
            IPageDialogService pageDialogService
        ) {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            SkipCommand = new DelegateCommand(Skip);
            ContinueCommand = new Command<ProductType>(NavigateToTutorialConnectDevicePage);
            NoDeviceButtonCommand = new DelegateCommand(NoDeviceButtonPressed);

            // JVC가 있고 SOUL 카드는 숨겨준다.
            IsJVCVisible = true;
            IsSOULVisible = false;
        }

        /// <summary>
        /// Same guard pattern as the manufacturer page: the busy flag is set only once the skip is
        /// confirmed.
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
        /// The busy flag stays set for the whole awaited push and is cleared when NavigateAsync
        /// returns.
        /// </summary>
        private async void NavigateToTutorialConnectDevicePage(ProductType productType) {
            if (_isOnNavigating) return;

            _isOnNavigating = true;

            var navigationParameter = new NavigationParameters {
                { "ProductType", productType }
            };
            
            await _navigationService.NavigateAsync("TutorialConnectDevicePage", parameters: navigationParameter, useModalNavigation: false);
            _isOnNavigating = false;
        }
        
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
	    
        /// <summary>
        /// Runs before the page is shown, so the cards are already correct on first display; a
        /// missing key or a value that is not a Manufacturer keeps the constructor's JVC default.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
	    {
	    	if (parameters["Manufacturer"] is Manufacturer manufacturer) {
	    		SelectedManufacturer = manufacturer;
	    	}
	    }
    }
}
