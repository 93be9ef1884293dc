/*
 * Runs a Bluetooth device picker. On arrival it loads the registered device from the local Realm
 * Preference. It then scans LE broadcasts for up to five seconds and lists peripherals whose
 * advertised names match a fixed list. Picking an unregistered entry writes it into the Preference
 * record, makes it the target, marks the matching list rows and uploads its details through an
 * HTTP client. IsScanning doubles as a re-entry guard: OnNavigatingTo sets and clears it before
 * OnNavigatedTo starts the scan, and StartScan clears it on each of its exit paths. _scanCts is
 * shared between StartScan and OnNavigatedFrom, which cancels a running scan when the page is
 * left.
 */
using Valvadex.Core.Models.Domains;
using Valvadex.Models;
using Valvadex.Services.Permissions;
using Valvadex.Services.Preferences;
using Valvadex.Services.Settings;
using Valvadex.Services.Status;
using Valvadex.Support.Format;
using Valvadex.TextResources;
using Valvadex.UIComponentsViewModels;
using nexus.protocols.ble;
using nexus.protocols.ble.scan;
using Plugin.Permissions.Abstractions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Valvadex.ViewModels.Popups
{
    /// <summary>
    /// Navigation callbacks drive loading and scanning; the three commands drive selection and
    /// closing.
    /// </summary>
    public class DeviceScanDialogPageViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware
    {
        // service injection
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IBluetoothLowEnergyAdapter _bleAdapter;
        private readonly ISettingsService _settingsService;
        private readonly IModuleStatusChecker _moduleStatusChecker;

        // fields
        private bool _isDestroyed;
        /// <summary>
        /// Backing field for IsScanning, which is true while the stored device loads or a scan
        /// runs; StartScan refuses to start while it is set.
        /// </summary>
        private bool _isScanning;
        /// <summary>
        /// Either the registered device or a placeholder built with Guid.Empty; each scanned entry
        /// compares its id against this to set IsRegistered.
        /// </summary>
        private ScannedDevice _targetDevice;
        /// <summary>
        /// Token source of the current scan, replaced on each StartScan and cancelled by
        /// OnNavigatedFrom.
        /// </summary>
        private CancellationTokenSource _scanCts;
        /// <summary>
        /// Scan length in milliseconds, 5 × 1000 = 5000; the token source cancels itself after
        /// this, which ends the scan.
        /// </summary>
        private const int ScanTimeout = 5 * 1000;
        /// <summary>
        /// True while SelectScannedDevice writes and uploads the chosen device.
        /// </summary>
        private bool _isRegistering;


        public bool IsScanning
        {
            get => _isScanning;
            set => SetProperty(ref _isScanning, value);
        }

        /// <summary>
        /// Reports no device both for null and for the placeholder created when no Preference
        /// exists.
        /// </summary>
        public bool HasTargetDevice => TargetDevice != null && TargetDevice.DeviceId != Guid.Empty;

        public bool IsRegistering
        {
            get => _isRegistering;
            set => SetProperty(ref _isRegistering, value);
        }

        public ScannedDevice TargetDevice
        {
            get => _targetDevice;
            set
            {
                // HasTargetDevice is computed from TargetDevice, so its change has to be raised by
                // hand after the new value is stored.
                SetProperty(ref _targetDevice, value);
                RaisePropertyChanged(nameof(HasTargetDevice));
            }
        }

        /// <summary>
        /// Cleared at the start of each scan and filled by OnAdvertisementDiscovered, which adds a
        /// device only when the list doesn't already contain it.
        /// </summary>
        public ObservableCollection<ScannedDevice> DiscoveredDevices { get; } = new ObservableCollection<ScannedDevice>();


        public DelegateCommand StartScanCommand { get; set; }
        public DelegateCommand<ScannedDevice> SelectScannedDeviceCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }

        /// <summary>
        /// Lower-case name fragments; a broadcast is listed only if its lower-cased name contains
        /// at least one of them.
        /// </summary>
        private static readonly string[] AvailableDeviceNames = new string[]
        {
            "biomech engine (soul)",
            "biomechengine (x-shock bio)",
        };


        /// <summary>
        /// Stores the injected services and wires the commands; no scan starts here, that waits for
        /// OnNavigatedTo.
        /// </summary>
        public DeviceScanDialogPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IBluetoothLowEnergyAdapter bleAdapter, ISettingsService settingsService, IModuleStatusChecker moduleStatusChecker)
        {
            this._navigationService = navigationService;
            this._pageDialogService = pageDialogService;
            this._bleAdapter = bleAdapter;
            this._settingsService = settingsService;
            this._moduleStatusChecker = moduleStatusChecker;
            this._isDestroyed = false;

            this.StartScanCommand = new DelegateCommand(StartScan);
            this.SelectScannedDeviceCommand = new DelegateCommand<ScannedDevice>(SelectScannedDevice);
            this.CloseCommand = new DelegateCommand(Close);
        }

        /// <summary>
        /// Closes the popup by going back on the navigation stack.
        /// </summary>
        private async void Close()
        {
            var result = await _navigationService.GoBackAsync();

            if (!result.Success)
            {
            }
        }

        /// <summary>
        /// Sets _isDestroyed first, so a scan ending afterwards skips its not-found alert, then
        /// cancels and disposes the current token source.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Set page disposed flag
            _isDestroyed = true;

            // Cancel scanning
            var cts = _scanCts;
            // Cancelling makes the awaited ScanForBroadcasts in StartScan return early.
            if (cts != null && !cts.IsCancellationRequested)
                cts.Cancel();

            // Dispose scanning token
            cts?.Dispose();
        }

        /// <summary>
        /// Runs before OnNavigatedTo, so TargetDevice is in place before any broadcast is compared
        /// against it.
        /// </summary>
        public void OnNavigatingTo(INavigationParameters parameters)
        {
            // Keeps StartScan from running while the stored device loads.
            IsScanning = true;

            // Get registered device
            Preference preference;
            // Only the first Preference is read, the same record SelectScannedDevice writes to.
            // With none, the placeholder carries the no-device label. Otherwise the stored device
            // is rebuilt as registered. Firmware outside 'A' to 'Z' falls back to 'A', and a model
            // number outside 100 to 255 falls back to 100: a stored ModelNo of 50 becomes 100,
            // while 180 stays 180.
            using (var realm = Realm.GetInstance())
            {
                // Get preference
                preference = realm.All<Preference>().FirstOrDefault();

                // Update current registered device
                TargetDevice = preference == null ? new ScannedDevice(Guid.Empty) { DisplayName = TextResource.MyDevicePage_LabelNoDevice } :
                    new ScannedDevice(new Guid(preference.DeviceGuid))
                    {
                        DisplayName = preference.DeviceName,
                        IsRegistered = true,
                        HardwareInfo = new HardwareInfo
                        {
                            FirmwareCode = preference.FirmwareVersion >= 'A' && preference.FirmwareVersion <= 'Z' ? preference.FirmwareVersion : 'A',
                            ModelNo = preference.ModelNo >= 100 && preference.ModelNo <= 255 ? preference.ModelNo : 100
                        },
                        IsRegistering = false
                    };
            }

            // Cleared so the StartScan called from OnNavigatedTo can proceed.
            IsScanning = false;
        }

        /// <summary>
        /// By now OnNavigatingTo has cleared IsScanning, so the scan is not blocked by the guard.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Start scanning
            StartScan();
        }

        /// <summary>
        /// async void, run from the command and from OnNavigatedTo without being awaited. After the
        /// checks it installs a new self-cancelling token source with Interlocked.Exchange and
        /// cancels the previous one if it is still live. IgnoreRepeatBroadcasts is false, so
        /// repeated broadcasts from one device reach OnAdvertisementDiscovered again and can
        /// refresh its name.
        /// </summary>
        private async void StartScan()
        {
            // Cancel no-irrelevance
            if (IsScanning) return;
            // Set before the first await, so a second tap during the permission and adapter checks
            // is rejected as well.
            IsScanning = true;

            // Check ble adapter
            if (PreferencesHelper.BleAdapterState != EnabledDisabledState.Enabled)
            {
                // The scan is abandoned after the user closes this alert; the command must be used
                // again once Bluetooth is on.
                await _pageDialogService.DisplayAlertAsync(
                    TextResource.Common_DialogBleTurnOnRequiredContent, null, TextResource.Common_DialogClose);
                IsScanning = false;
                return;
            }

            // Check app's permission for android
            if (Device.RuntimePlatform == Device.Android)
            {
                // Create permission requester
                var locationRequester = new PermissionRequester(Permission.LocationWhenInUse, _pageDialogService);
                // On Android, scanning needs location permission and an available location
                // service, and both are checked before any scan starts.
                locationRequester.SetRationaleAlertMessage(
                    TextResource.Common_DialogBleLocationPermissionTitle, TextResource.Common_DialogBleLocationPermissionContent);

                // Request app's position permission
                if (!await locationRequester.RequestPermissionAsync(true))
                {
                    // A refused permission ends the attempt without starting a scan.
                    IsScanning = false;
                    return;
                }

                // Check location serivce
                if (_moduleStatusChecker.GetGpsModuleStatus() != GpsModuleStatus.Available)
                {
                    // Asks whether to open the system location settings.
                    var isConfirmed = await _pageDialogService.DisplayAlertAsync(
                        TextResource.Common_DialogTurnOnLocationServiceContent,
                        TextResource.Common_DialogLocationServiceContent,
                        TextResource.Common_Confirm, TextResource.Common_Cancel);

                    // Whatever the answer, no scan starts now, so it has to be retried after the
                    // user returns.
                    if (isConfirmed) _settingsService.OpenLocationSettings();

                    IsScanning = false;
                    return;
                }
            }

            // Reset current device list
            DiscoveredDevices.Clear();
            // The list was emptied just above, so the not-found check after this scan sees only
            // this scan's results.
            RaisePropertyChanged(nameof(DiscoveredDevices));

            // Create scan setting
            var setting = new ScanSettings
            {
                Mode = ScanMode.Balanced,
                IgnoreRepeatBroadcasts = false
            };

            // Create cancellation token
            var oldCts = Interlocked.Exchange(ref _scanCts, new CancellationTokenSource(TimeSpan.FromMilliseconds(ScanTimeout)));

            // Cancel old scanning
            if (oldCts != null && !oldCts.IsCancellationRequested)
                oldCts.Cancel();

            // Start scan
            await _bleAdapter.ScanForBroadcasts(setting, OnAdvertisementDiscovered, _scanCts.Token);

            // Reached once ScanForBroadcasts returns, either through the timeout or through
            // OnNavigatedFrom; in the second case _isDestroyed suppresses the alert.
            if (!DiscoveredDevices.Any() && !_isDestroyed)
            {
                // Alert empty list
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The message text differs per platform; on any other platform no alert is
                    // shown.
                    if (Device.RuntimePlatform == Device.Android)
                        await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDeviceNotFoundTitle, TextResource.Common_DialogDeviceNotFoundContentAndroid, TextResource.Common_DialogClose);
                    if (Device.RuntimePlatform == Device.iOS)
                        await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDeviceNotFoundTitle, TextResource.Common_DialogDeviceNotFoundContentiOS, TextResource.Common_DialogClose);
                });
            }

            // Cleared on the normal path so the next StartScan can run.
            IsScanning = false;
        }

        /// <summary>
        /// Called for each received broadcast. It builds a candidate entry and drops it unless its
        /// name matches AvailableDeviceNames. A device already listed only gets its display name
        /// refreshed; a new one is added with hardware info taken from its manufacturer data.
        /// </summary>
        private void OnAdvertisementDiscovered(IBlePeripheral peripheral)
        {
            // A missing name becomes an empty string, so ToLower and Contains below never receive
            // null.
            var deviceName = peripheral.Advertisement.DeviceName ?? "";

            // IsRegistered is true when the id equals the one TargetDevice holds.
            var scanDevice = new ScannedDevice(peripheral.DeviceId)
            {
                DisplayName = deviceName,
                IsRegistered = peripheral.DeviceId.Equals(TargetDevice.DeviceId),
                MacAddress = peripheral.Address,
                IsRegistering = false
            };

            // Check name filter
            var lowerCaseDeviceName = deviceName.ToLower();
            // Any count above zero lets the device through; a name containing both fragments
            // counts 2 and is still listed once.
            var matchCount = AvailableDeviceNames.Where(availableName => lowerCaseDeviceName.Contains(availableName)).Count();
            if (matchCount > 0)
            {
                // Update display name if new name is not empty and exists guid
                if (DiscoveredDevices.Contains(scanDevice))
                {
                    // Contains above uses ScannedDevice's own equality; this lookup matches on
                    // DeviceId and copies the newest display name onto the listed entry.
                    var discovered = DiscoveredDevices.Where(device => device.DeviceId == scanDevice.DeviceId).FirstOrDefault();
                    if (discovered != null) discovered.DisplayName = scanDevice.DisplayName;
                }
                // Add new scanned item 
                else
                {
                    // Get Manufacture data
                    // Android Example: 04009090413n
                    // iOS Example    : Not defined (Compete version code only)
                    var mnfData = peripheral.Advertisement.ManufacturerSpecificData.LastOrDefault();

                    // Check manufacture data
                    // When unofficial user, mnfData will be null
                    if (mnfData.Data != null && mnfData.CompanyId.HasValue)
                    {
                        // Get hardware's information
                        var hardwareInfo = HardwareInfo.FromManufactureData(mnfData.CompanyId, mnfData.Data);
                        // Hardware info is filled only when the last manufacturer-specific entry
                        // carries both data and a company id. When parsing that data yields null,
                        // firmware 'A' is used, and the model is 101 if the lower-cased name
                        // contains the lower-cased literal below, otherwise 100.
                        if (hardwareInfo == null)
                        {
                            var tempHardware = new HardwareInfo
                            {
                                ModelNo = scanDevice.DisplayName.ToLower().Contains(("JVC").ToLower()) ? 101 : 100,
                                FirmwareCode = 'A'
                            };
                            scanDevice.HardwareInfo = tempHardware;
                        }
                        else
                        {
                            scanDevice.HardwareInfo = hardwareInfo;
                        }
                    }

                    // Add device to scan list
                    DiscoveredDevices.Add(scanDevice);
                    // Raised for the property itself in addition to the collection's own change
                    // event.
                    RaisePropertyChanged(nameof(DiscoveredDevices));
                }
            }
        }


        /// <summary>
        /// Registers the tapped device; a device already marked IsRegistered is ignored. The
        /// Preference is written and committed first. TargetDevice and every listed entry's
        /// IsRegistered are updated next, then the device is uploaded. An exception at any step is
        /// written to the console.
        /// </summary>
        private async void SelectScannedDevice(ScannedDevice scannedDevice)
        {
            try
            {
                // Register loading device
                if (!scannedDevice.IsRegistered)
                {
                    // Set registering flag
                    IsRegistering = scannedDevice.IsRegistering = true;
                    // Filled inside the transaction and passed to the upload after the realm is
                    // closed.
                    float? headAngleAdjustment = null;

                    // Adding device data to local database
                    using (var realm = await Realm.GetInstanceAsync())
                    {
                        using (var transaction = realm.BeginWrite())
                        {
                            // Get current preference
                            Preference preference;
                            // Reuses the first Preference, or creates one with Index 0 and adds it
                            // within this same write transaction.
                            if (realm.All<Preference>().Any()) preference = realm.All<Preference>().First();
                            else
                            {
                                preference = new Preference { Index = 0 };
                                realm.Add(preference);
                            }

                            // Adjust head angle
                            // But, if MyDevice changed(different to pre-registered), reset preference's HeadAngleAdjustment property as null.
                            if (preference.DeviceGuid != scannedDevice.DeviceId.ToString())
                            {
                                // Choosing a different device drops the previous head-angle
                                // adjustment; choosing the same id again keeps it.
                                preference.HeadAngleAdjustment = null;
                            }

                            // Set addtional preference data
                            preference.DeviceAddress = Formatter.FormatMacAddress(scannedDevice.MacAddress);
                            // Stored as the Guid string, the same form compared just above and
                            // against the server list.
                            preference.DeviceGuid = scannedDevice.DeviceId.ToString();
                            preference.DeviceName = scannedDevice.DisplayName;

                            // Set signature data
                            // But, if unofficial device, that hardwareInfo is null.
                            preference.FirmwareVersion = scannedDevice.HardwareInfo?.FirmwareCode ?? 'A';
                            // Entries without hardware info get firmware 'A' and model 101 or 100
                            // by the same name test used in OnAdvertisementDiscovered.
                            preference.ModelNo = scannedDevice.HardwareInfo?.ModelNo ?? (scannedDevice.DisplayName.ToLower().Contains(("JVC").ToLower()) ? 101 : 100);
                            
                            

                            // Write to local database
                            headAngleAdjustment = preference.HeadAngleAdjustment;
                            // HeadAngleAdjustment was read after the possible reset, so the upload
                            // sends null for a new device and the kept value for the same one.
                            // With update: true, the record is written in place rather than added
                            // again.
                            realm.Add(preference, update: true);
                            // Commit comes before TargetDevice changes, so a failed write reaches
                            // the catch without touching the target or the list.
                            transaction.Commit();

                            // Update target device
                            TargetDevice = scannedDevice;
                        }
                    }
                    
                    // Rearrange status
                    foreach (var device in DiscoveredDevices)
                        device.IsRegistered = TargetDevice.DeviceId == device.DeviceId;


                    // This process will process new device list which updated until 5 sec
                    await Task.Delay(TimeSpan.FromMilliseconds(300));

                    // Upload device data to customer kit
                    
                    await UploadDeviceToServer(scannedDevice, headAngleAdjustment);

                    // Set registering flag
                    IsRegistering = scannedDevice.IsRegistering = false;
                }
            }
            catch (Exception ex)
            {
                // Only the message reaches the console; the exception goes no further.
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Runs on a worker task. It fetches every device the server knows, updates the entry whose
        /// UUID matches the chosen id, or adds a new one. Failures are caught inside the task, so
        /// the await in SelectScannedDevice completes normally either way.
        /// </summary>
        private async Task UploadDeviceToServer(ScannedDevice targetDevice, float? headAngleAdjustment)
        {
            // Upload device data to customer kit
            await Task.Run(async () => {
                // Read to server and check
                try
                {
                    using (BranoLia.HttpManager api = new BranoLia.HttpManager())
                    {
                        // The full list is fetched only to decide between update and add.
                        List<BranoLia.Bean.Pair.BeanDevice> serverRegisteredDevices = await api.GetAllDevice();

                        // Model and firmware use the same fallbacks as the stored Preference, so
                        // the server and local record agree for devices without hardware info.
                        BranoLia.Bean.Pair.BeanDevice device = new BranoLia.Bean.Pair.BeanDevice()
                        {
                            UUID = targetDevice.DeviceId.ToString(),
                            Model = targetDevice.HardwareInfo?.ModelNo ?? (targetDevice.DisplayName.ToLower().Contains(("JVC").ToLower()) ? 101 : 100),
                            Firmware = (targetDevice.HardwareInfo?.FirmwareCode ?? 'A').ToString(),
                            AdjustHeadAngle = headAngleAdjustment,
                            Registered = true,
                        };

                        // The match is on the Guid string, e.g. an existing UUID equal to the
                        // chosen id leads to UpdateDevice, otherwise AddDevice.
                        if (serverRegisteredDevices.Any(beanDevice => beanDevice.UUID == targetDevice.DeviceId.ToString()))
                        {
                            var test = await api.UpdateDevice(targetDevice.DeviceId.ToString(), device);
                        }
                        else
                            await api.AddDevice(device);
                    }

                }
                catch (Exception)
                {

                }
            });
        }
    }
}
