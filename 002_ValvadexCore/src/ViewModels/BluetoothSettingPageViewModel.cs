/*
 * Finds nearby BLE devices whose advertised name matches a fixed list and lets the user keep one
 * as the saved target device. StartScan checks that the adapter is enabled and, on Android, that
 * location permission is granted. It then scans for ScanTimeout milliseconds, adding each matching
 * device once and growing the list height. After the scan, an alert appears if nothing was found,
 * unless Destroy has run. LoadDataAsync shows the target from the first Preference in Realm, and
 * SaveSelectedDevice stores the choice through Preference.SaveLastDevice and updates the same
 * properties.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Services.Status;
using Valvadex.Core.Support;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using nexus.protocols.ble;
using nexus.protocols.ble.scan;

namespace Valvadex.Core.ViewModels
{

    public class BluetoothSettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {

        /// <summary>
        /// Scan length in milliseconds, passed to ScanForBroadcasts as a TimeSpan.
        /// </summary>
        private const int ScanTimeout = 5000;
        private readonly IBluetoothLowEnergyAdapter _bleAdapter;
        private readonly IPageDialogService _dialogService;
        private readonly IModuleStatusChecker _moduleStatusChecker;
        /// <summary>
        /// Matched as substrings of the lowercased advertised name, so "My Valvadex 2" matches
        /// "valvadex". The entries must stay lowercase to match at all.
        /// </summary>
        private static readonly string[] AvailableDeviceNames = new string[]
        {
            "valvadex", "soul rfp bio", "biomech engine"
        };

        private bool _isScanning;
        private bool _hasTargetDevice;
        private string _targetDeviceName;
        private int _listviewHeight;
        /// <summary>
        /// Set by Destroy so that a scan ending after the page is gone does not show the not-found
        /// alert.
        /// </summary>
        private bool _destroyed;

        public bool IsScanning
        {
            get => _isScanning;
            set => SetProperty(ref _isScanning, value);
        }

        public bool HasTargetDevice
        {
            get => _hasTargetDevice;
            set => SetProperty(ref _hasTargetDevice, value);
        }

        public string TargetDeviceName
        {
            get => _targetDeviceName;
            set => SetProperty(ref _targetDeviceName, value);
        }

        public int ListViewHeight
        {
            get => _listviewHeight;
            set => SetProperty(ref _listviewHeight, value);
        }

        /// <summary>
        /// Holds each matching device once. Duplicates are found through ScanDeviceInfo equality,
        /// which compares only DeviceId.
        /// </summary>
        public ObservableCollection<ScanDeviceInfo> DiscoveredDevices { get; set; }

        public DelegateCommand StartScanCommand { get; set; }
        public DelegateCommand<ScanDeviceInfo> SaveSelectedDeviceCommand { get; set; }
        public DelegateCommand NavigateToBackCommand { get; set; }

        public BluetoothSettingPageViewModel(INavigationService navigationService, IPageDialogService dialogService, IBluetoothLowEnergyAdapter bleAdapter, IModuleStatusChecker moduleStatusChecker) : base(navigationService)
        {

            _bleAdapter = bleAdapter;
            _dialogService = dialogService;
            _moduleStatusChecker = moduleStatusChecker;

            DiscoveredDevices = new ObservableCollection<ScanDeviceInfo>();

            StartScanCommand = new DelegateCommand(StartScan);
            SaveSelectedDeviceCommand = new DelegateCommand<ScanDeviceInfo>(SaveSelectedDevice);
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
        }

        private async void StartScan()
        {
            // Stops with an alert when Bluetooth is off; nothing is cleared or scanned.
            if (_bleAdapter.CurrentState.Value != EnabledDisabledState.Enabled)
            {
                await _dialogService.DisplayAlertAsync(AppResources.AlertMessageBle, AppResources.AlertMessageBleTurnOnRequired, AppResources.AlertMessageClose);
                return;
            }

            // On Android, BLE scanning needs location permission. It is requested only when not
            // already granted, and a refusal ends this attempt with an alert.
            if (Device.RuntimePlatform == Device.Android)
            {
                PermissionStatus locationPermissionStatus =
                    await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);

                if (locationPermissionStatus != PermissionStatus.Granted)
                {
                    locationPermissionStatus = (await CrossPermissions.Current.RequestPermissionsAsync(
                        Permission.LocationWhenInUse))[Permission.LocationWhenInUse];
                }

                if (locationPermissionStatus != PermissionStatus.Granted)
                {
                    await _dialogService.DisplayAlertAsync(AppResources.AlertMessageBleLocationPermissionTitle, AppResources.AlertMessageBleLocationPermissionContent, AppResources.AlertMessageClose);
                    return;
                }
            }

            IsScanning = true;

            // Results of any earlier scan are dropped before the new one starts.
            DiscoveredDevices.Clear();
            RaisePropertyChanged(nameof(DiscoveredDevices));

            var settings = new ScanSettings
            {
                Mode = ScanMode.Balanced,
                Filter = new ScanFilter().SetIgnoreRepeatBroadcasts(false)
            };
            // SetIgnoreRepeatBroadcasts(false) lets repeated advertisements from the same device
            // reach the callback, so the callback filters duplicates itself. The await lasts until
            // the scan ends.
            await _bleAdapter.ScanForBroadcasts(settings, peripheral =>
            {
                // A device with no advertised name gets an empty string, which never matches the
                // list.
                var name = peripheral.Advertisement.DeviceName ?? "";
                var device = new ScanDeviceInfo(peripheral.DeviceId, name,
                    peripheral.Address.FormatMacAddress());
                var lowerCaseDeviceName = name.ToLower();
                if (AvailableDeviceNames.Where(availableName => lowerCaseDeviceName.Contains(availableName)).Count() > 0 && !DiscoveredDevices.Contains(device))
                {
                    DiscoveredDevices.Add(device);
                    RaisePropertyChanged(nameof(DiscoveredDevices));
                }
                // The height grows by 44.5 per row and is truncated, so 3 devices give 133. It is
                // recomputed on every broadcast, whether or not it matched.
                ListViewHeight = (int)(DiscoveredDevices.Count * 44.5);

            }, TimeSpan.FromMilliseconds(ScanTimeout));

            if (!DiscoveredDevices.Any() && !_destroyed)
            {
                await _dialogService.DisplayAlertAsync(AppResources.AlertMessageDeviceNotFoundTitle, AppResources.AlertMessageDeviceNotFoundContent, AppResources.AlertMessageClose);
            }

            IsScanning = false;
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                // Clears the scanning flag each time the page loads.
                IsScanning = false;

                using (var realm = Realm.GetInstance())
                {
                    var preference = realm.All<Preference>().FirstOrDefault();

                    // With no saved Preference there is no target device. Only the first
                    // Preference record is ever read.
                    if (preference == null)
                    {
                        HasTargetDevice = false;
                        TargetDeviceName = null;
                        return;
                    }

                    HasTargetDevice = true;
                    TargetDeviceName = preference.DeviceName;
                }
            });
        }

        public override void Destroy()
        {
            _destroyed = true;
        }

        private void SaveSelectedDevice(ScanDeviceInfo deviceInfo)
        {
            using (var realm = Realm.GetInstance())
            {
                // The target properties change only when SaveLastDevice reports success. The Guid
                // is stored in its string form.
                if (Preference.SaveLastDevice(realm, deviceInfo.DeviceName, deviceInfo.DeviceId.ToString(), deviceInfo.DeviceAddress))
                {
                    HasTargetDevice = true;
                    TargetDeviceName = deviceInfo.DeviceName;
                }
            }
        }

        private async void NavigateToBack()
        {
            await GoBackAsync();
        }
    }
}
