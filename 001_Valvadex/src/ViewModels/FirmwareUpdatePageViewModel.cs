/*
 * Shows the device's model number and firmware code from the stored preference. Once the user
 * accepts a battery caution dialog, it opens the firmware progress page as a modal. The
 * _isNavigating flag makes both commands ignore taps while a dialog or a navigation is still
 * pending. When the progress page comes back with a success flag of true, this page pops itself
 * too, so a finished update closes both screens.
 */
using System;
using System.Linq;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Valvadex.TextResources;
using Xamarin.Forms.Internals;
using Prism.Logging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Valvadex.ViewModels
{
    public class FirmwareUpdatePageViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialog;

        /// <summary>
        /// Guard shared by both commands. It is released after the awaited call returns, including
        /// when the dialog is cancelled.
        /// </summary>
        private bool _isNavigating;
        private bool _isUpToDate;
        private Valvadex.Models.HardwareInfo _hardwareInfo;
        private bool _isCloseMenuVisible;

        public bool IsCloseMenuVisible
        {
            get => _isCloseMenuVisible;
            set => SetProperty(ref _isCloseMenuVisible, value);
        }

        public bool IsUpToDate
        {
            get => _isUpToDate;
            set => SetProperty(ref _isUpToDate, value);
        }
        public Valvadex.Models.HardwareInfo HardwareInfo
        {
            get => _hardwareInfo;
            set => SetProperty(ref _hardwareInfo, value);
        }

        public DelegateCommand OpenFirmwareUpdateCommand { get; set; }
        public DelegateCommand CloseModalCommand { get; }

        public FirmwareUpdatePageViewModel(INavigationService navigationService, IPageDialogService pageDialog)
        {
            _navigationService = navigationService;
            _pageDialog = pageDialog;

            _isNavigating = false;

            OpenFirmwareUpdateCommand = new DelegateCommand(OpenFirmwareUpdate);
            CloseModalCommand = new DelegateCommand(CloseModal);
        }
        private async void CloseModal()
        {
            if (_isNavigating) return;
            _isNavigating = true;

            await _navigationService.GoBackAsync(null, useModalNavigation: true);
            _isNavigating = false;
        }

        private async void OpenFirmwareUpdate()
        {
            if (_isNavigating) return;
            _isNavigating = true;
            var confirmResult = await _pageDialog.DisplayAlertAsync(TextResource.Common_FirmwareUpdate,
                                                                    TextResource.Common_DialogBatteryCautionContent,
                                                                    TextResource.Common_DialogBatteryCautionConfirm, TextResource.Common_Cancel);
            // Navigates only when the confirm button is chosen. Cancelling just releases the
            // guard.
            if (confirmResult)
            {
                await _navigationService.NavigateAsync("RootNavigationPage/FirmwareProgressPage", null, useModalNavigation: true);
            }

            _isNavigating = false;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                // Read only on the first arrival. If the parameter is missing, the close menu
                // stays hidden.
                IsCloseMenuVisible = (parameters["IsCloseMenuVisible"] as bool?) ?? false;
            }
        }

        public async void OnNavigatingTo(INavigationParameters parameters)
        {
            // Reloaded on every arrival, including the return from the progress page, so a version
            // saved there after a successful update is shown. If there is no preference row,
            // HardwareInfo keeps its previous value.
            using (var db = Realm.GetInstance())
            {
                var preference = db.All<Valvadex.Core.Models.Domains.Preference>().FirstOrDefault();
                if (preference != null)
                {
                    HardwareInfo = new Models.HardwareInfo
                    {
                        ModelNo = preference.ModelNo,
                        FirmwareCode = preference.FirmwareVersion
                    };
                }
            }

            // Only back navigation carries the progress page's success flag. Any other value, or
            // no value, leaves this page open.
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                var success = parameters["success"];
                if(success is bool && (bool)success == true)
                {
                    await _navigationService.GoBackAsync();
                }
            }
        }
    }
}
