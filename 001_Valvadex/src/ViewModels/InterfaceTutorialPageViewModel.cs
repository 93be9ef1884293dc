/*
 * Backs a tutorial page whose only action is closing it: CloseCommand calls NavigateToGoBack,
 * which pops the page with GoBackAsync.
 */
using System;
using Acr.UserDialogs;
using BranoLia;
using BranoLia.Bean.Request;
using Valvadex.Models;
using Valvadex.TextResources;
using Realms;
using Valvadex.Core.Models.Domains;
using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.Support.Extensions;
using Xamarin.Essentials;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using Newtonsoft.Json;
using DryIoc;
using System.Net.Http;
using System.Net.Http.Headers;
using BranoLia.Bean.Response;
using Prism.AppModel;
using Valvadex.Services.Ble;
using Prism.Commands;
using BranoLia.Bean.Pair;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class InterfaceTutorialPageViewModel
    {
        public InterfaceTutorialPageViewModel(INavigationService navigationService, IUserDialogs userDialog)
        {
            _navigationService = navigationService;
            _userDialog = userDialog;

            CloseCommand = new DelegateCommand(NavigateToGoBack);
        }


        #region -- Public helpers --

        #endregion
        #region -- Public property declarations --

        public DelegateCommand CloseCommand { get; set; }


        #endregion

        #region -- Private helpers --
        /// <summary>
        /// _isOnNavigating drops repeated close taps while a GoBackAsync is still running. It is
        /// reset once the navigation task completes, whatever its result, so the page can be closed
        /// again if the first attempt did not leave it.
        /// </summary>
        private async void NavigateToGoBack()
        {
            if (_isOnNavigating) return;
            _isOnNavigating = true;

            var result = await _navigationService.GoBackAsync(null, true);

            _isOnNavigating = false;
        }

        #endregion
        #region -- Private declarations --

        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;

        /// <summary>
        /// Shared by every close request from this view model; false whenever no back navigation is
        /// pending.
        /// </summary>
        private bool _isOnNavigating = false;

        #endregion
    }
}
