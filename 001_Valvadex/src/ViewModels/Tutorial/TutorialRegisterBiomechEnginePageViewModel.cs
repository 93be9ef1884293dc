/*
 * Tutorial step that explains registering a biomech engine and later routes the tutorial onward.
 * On a new navigation it looks up an engine name for the incoming ProductType and writes it into
 * the page text. Continue opens the device page inside a navigation page, with the close menu
 * shown and the tutorial flag set. When this page is reached by any other navigation mode, it
 * reads the stored Preference from Realm and moves on by itself, to calibration or to the end page
 * depending on the firmware version. Skip confirms and goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valvadex.Core.Models.Domains;
using Valvadex.Support.Extensions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;

namespace Valvadex.ViewModels.Tutorial
{
    public class TutorialRegisterBiomechEnginePageViewModel : BindableBase, INavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private bool _isOnNavigating = false;
        private string _content;

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public DelegateCommand SkipCommand { get; set; }
        public DelegateCommand ContinueCommand { get; set; }

        public TutorialRegisterBiomechEnginePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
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
            // The Realm instance stays open across the awaited navigation and is disposed once the
            // result returns.
            using (var realm = Realm.GetInstance())
            {
                var result = await _navigationService.NavigateAsync("RootNavigationPage/MyDevicePage", new NavigationParameters { { "IsCloseMenuVisible", true }, { "IsTutorial", true } }, true);
                if (!result.Success)
                {
                }
            }

            _isOnNavigating = false;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public async void OnNavigatingTo(INavigationParameters parameters)
        {
            var productType = ProductType.RunFreeProBio;
            // Other modes, such as coming back to this page, skip the text setup and fall through
            // to the routing below.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                if (parameters["ProductType"] is ProductType)
                {
                    productType = (ProductType)parameters["ProductType"];
                    // A product type outside these five keys makes the indexer below throw
                    // KeyNotFoundException. Example: XShock selects "BiomechEngine (X-Shock Bio)",
                    // which replaces the {$MODEL_BIOMECHENGINE_NAME} token in the resource text.
                    var modelAndCompanyPair = new Dictionary<ProductType, string>()
                    {
                        {ProductType.RunFreeProBio, "BIOMECH ENGINE (AURA)" },
                        {ProductType.XShock, "BiomechEngine (X-Shock Bio)" },
                        {ProductType.Blade, "BIOMECH ENGINE (AURA)" },
                        {ProductType.HA_ET65BV, "BiomechEngine (DALVITRO)" },
                        {ProductType.HA_ET870BV, "BiomechEngine (DALVITRO)" }
                    };
                    var biomechEngineName = modelAndCompanyPair[productType];
                    var modelBiomechEngineNameToken = "{$MODEL_BIOMECHENGINE_NAME}";
                    Content = TextResources.TextResource.TutorialRegisterBiomechEnginePage_LabelContent.Replace(modelBiomechEngineNameToken, biomechEngineName);
                }
                // Returns whether or not a ProductType came with the parameters, so a new
                // navigation never reaches the routing below; without a ProductType, Content stays
                // unset.
                return;
            }

            using (var realm = Realm.GetInstance())
            {
                var preference = realm.All<Preference>().FirstOrDefault();
                // Only the first Preference is read. With none stored, or with a firmware version
                // below 'C', the tutorial goes to its end page; 'C' or above goes to calibration
                // first.
                if (preference != null && preference.FirmwareVersion >= 'C')
                {
                    var result = await _navigationService.NavigateAsync("CalibrationPage", new NavigationParameters { { "IsTutorial", true } });
                    if(!result.Success)
                    {
                    }
                }
                else
                {
                    var result = await _navigationService.NavigateAsync("TutorialEndTutorialPage", new NavigationParameters { { "IsTutorial", true } });
                    if (!result.Success)
                    {
                    }
                }
            }
        }
    }
}
