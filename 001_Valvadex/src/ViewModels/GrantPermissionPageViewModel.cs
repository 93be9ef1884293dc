/*
 * Backs a permission page whose continue command asks, in sequence, for location permission (with
 * rationale and location-service-off dialogs), then storage permission, then notification
 * authorization. After all three have returned, it clears the first-run preference and navigates
 * back.
 */
using Valvadex.Services.Permissions;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using nexus.core;
using Plugin.Permissions.Abstractions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Plugin.Popups;
using Prism.Services;
using Realms;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;

namespace Valvadex.ViewModels
{
    public class GrantPermissionPageViewModel : BindableBase
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _dialogService;
        private readonly INotificationPermission _notificationPermissionService;

        public DelegateCommand ContinueCommand { get; set; }

        private async void Continue()
        {
            // WhenAll over a single task simply awaits it; the requests run one after another
            // inside RequestPermissions.
            await Task.WhenAll(RequestPermissions());
            // Reached only after every request returns. If one throws, the flag stays set and no
            // back navigation happens.
            PreferencesHelper.IsFirstRun = false;
            await _navigationService.GoBackAsync();
        }

        private async Task RequestPermissions()
        {
            // Only the location requester gets custom dialog text, for the rationale case and for
            // location services being turned off.
            var locationRequester = new PermissionRequester(Permission.LocationWhenInUse, _dialogService);
            locationRequester.SetRationaleAlertMessage(TextResource.Common_DialogBleLocationPermissionTitle, TextResource.Common_DialogBleLocationPermissionContent);
            locationRequester.SetDisabledAlertMessage(TextResource.Common_DialogTurnOnLocationServiceTitle, TextResource.Common_DialogTurnOnLocationServiceContent);
            var storageRequester = new PermissionRequester(Permission.Storage, _dialogService);

            // Location is asked first and is the only request that shows an explanation dialog.
            await locationRequester.RequestPermissionAsync(showExplanationDialog: true);
            await storageRequester.RequestPermissionAsync();

            // Notification authorization is requested last, after both device permissions have
            // been resolved.
            var notificationPermission = await _notificationPermissionService.RequestAuthorization();
        }


        public GrantPermissionPageViewModel(INavigationService navigationService,
            IPageDialogService dialogService,
            INotificationPermission notificationPermissionService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _notificationPermissionService = notificationPermissionService;

            ContinueCommand = new DelegateCommand(Continue);
        }
    }
}
