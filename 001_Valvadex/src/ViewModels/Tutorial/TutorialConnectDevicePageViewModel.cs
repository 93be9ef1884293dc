/*
 * One tutorial step that shows connection instructions for a product, then moves on or leaves the
 * tutorial. OnNavigatingTo reads a ProductType from the navigation parameters and keeps it; for
 * three product types it also sets the instruction text and an animated image. Continue forwards
 * the kept product type to the biomech engine registration page. Skip asks for confirmation and
 * then goes back. Both commands share one flag, so only one navigation runs at a time.
 */
using System;
using Valvadex.Support.Extensions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Xamarin.Forms;
using Valvadex.TextResources;
using Valvadex.Core.Models.Domains;

namespace Valvadex.ViewModels.Tutorial
{
    public class TutorialConnectDevicePageViewModel : BindableBase, INavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private string _content;
        private ImageSource _imageSource;
        /// <summary>
        /// Set while a navigation is awaited and cleared after it, so taps made during that time
        /// are dropped.
        /// </summary>
        private bool _isOnNavigating = false;
        private ProductType _productType;

        public DelegateCommand SkipCommand { get; set; }
        public DelegateCommand ContinueCommand { get; set; }
        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }
        public ImageSource ImageSource
        {
            get => _imageSource;
            set => SetProperty(ref _imageSource, value);
        }

        public TutorialConnectDevicePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;

            SkipCommand = new DelegateCommand(Skip);
            ContinueCommand = new DelegateCommand(NavigateToTutorialRegisterBiomechEnginePage);
        }

        private async void Skip()
        {
            if (_isOnNavigating)
            {
                return;
            }

            // The flag is checked before the dialog but set only after the user confirms;
            // cancelling leaves the page as it is.
            if (!await _pageDialogService.ShowTutorialSkipAlert())
            {
                return;
            }

            _isOnNavigating = true;
            await _navigationService.GoBackAsync(null, true);
            _isOnNavigating = false;
        }

        private async void NavigateToTutorialRegisterBiomechEnginePage()
        {
            if (_isOnNavigating)
            {
                return;
            }

            _isOnNavigating = true;
            var navigationParameter = new NavigationParameters
            {
                { "ProductType", _productType }
            };
            await _navigationService.NavigateAsync("TutorialRegisterBiomechEnginePage", navigationParameter, false);
            _isOnNavigating = false;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public void OnNavigatingTo(INavigationParameters parameters)
        {
            // A missing or non-ProductType parameter leaves _productType at its default and
            // Content and ImageSource unset. Any other product type is kept, but the text and
            // image stay unchanged.
            if (parameters["ProductType"] is ProductType productType)
            {
                _productType = productType;
                switch (productType)
                {
                    case ProductType.RunFreeProBio:
                    case ProductType.Blade:
                    case ProductType.XShock:
                        Content = TextResource.TutorialConnectDevicePage_LabelContent1;
                        ImageSource = ImageSource.FromFile("tutorialhowtoconnectpage_soulrfpbio.gif");
                        break;
                }
            }
        }
    }
}
