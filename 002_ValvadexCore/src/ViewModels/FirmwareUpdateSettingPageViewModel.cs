/*
 * Gates the firmware install, checking in order that a device address is stored in the first Realm
 * Preference, that the Bluetooth LE adapter is enabled, and that the user accepts a battery
 * caution alert. Only when all three pass does it navigate to FirmwareInstallPage. Each failed
 * check shows its own alert and leaves the user on this page. Back simply returns, and loading and
 * Destroy do nothing.
 */
using System;
using System.Linq;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using nexus.protocols.ble;
using Realms;

using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Core.Models.Domains;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
	public class FirmwareUpdateSettingPageViewModel : ViewModelBase<BaseNavigationParam>
	{
		private IPageDialogService _dialogService;
		private IBluetoothLowEnergyAdapter _bleAdapter { get; }

		#region Commands
		public DelegateCommand NavigateToInstallPageCommand { get; set; }
		public DelegateCommand NavigateToBackCommand { get; set; }
		#endregion

		public FirmwareUpdateSettingPageViewModel(
			INavigationService navigationService,
			IPageDialogService dialogService,
			IBluetoothLowEnergyAdapter bleAdapter
		) : base(navigationService)
		{
			_dialogService = dialogService;
			_bleAdapter = bleAdapter;
			NavigateToInstallPageCommand = new DelegateCommand(NavigateToInstallPage);
			NavigateToBackCommand = new DelegateCommand(NavigateToBack);
		}

		private async void NavigateToBack()
		{
			await GoBackAsync();
		}

		protected override Task LoadDataAsync(BaseNavigationParam param)
		{
			return Task.CompletedTask;
		}

		public override void Destroy()
		{
		}

		private async void NavigateToInstallPage()
		{
			string deviceAddr = null;
			// The Realm instance is disposed before any dialog is awaited, so only the copied
			// address string is used afterwards.
			using (Realm realm = Realm.GetInstance())
			{
				var preference = realm.All<Preference>().FirstOrDefault();
				deviceAddr = preference?.DeviceAddress;
			}

			// A missing preference record and a null address both count as no paired device; the
			// user may choose to open BluetoothSettingPage, otherwise nothing happens.
			if (deviceAddr == null)
			{
				if (await _dialogService.DisplayAlertAsync(AppResources.AlertMessageConnectDeviceTitle, AppResources.AlertMessageConnectBiomechEngine, AppResources.AlertMessageConnect, AppResources.AlertMessageLater))
				{
					await NavigateAsyncRelative(null, new string[] { "BluetoothSettingPage" });
				}
			}
			else if (_bleAdapter.CurrentState.Value != EnabledDisabledState.Enabled)
			{
				// The adapter is not Enabled, so the page only informs; the user must turn
				// Bluetooth on and press again.
				await _dialogService.DisplayAlertAsync(AppResources.AlertMessageBle, AppResources.AlertMessageBleTurnOnRequired, AppResources.AlertMessageClose);
			}
			else if (await _dialogService.DisplayAlertAsync(AppResources.AlertMessageBatteryCautionTitle, AppResources.AlertMessageBatteryCautionContent, AppResources.AlertMessageBatteryCautionConfirm, AppResources.AlertMessageBatteryCautionCancel))
			{
				// Reached only when the user picks the confirm button of the battery caution
				// alert; cancel leaves the page as it is.
				await NavigateAsyncRelative(null, new string[] { "FirmwareInstallPage" });
			}
		}
	}
}
