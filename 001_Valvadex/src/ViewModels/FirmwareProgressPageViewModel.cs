/*
 * Runs the firmware update screen. After navigation it animates the download and validation steps
 * on timers, and on Android it may first scan for the device's missing address and store it. It
 * then starts the upload through the DFU handler and follows that handler's progress, state and
 * finish events. The three steps feed one weighted TotalProgress, and State chooses the step label
 * and the button text. On iOS a watchdog cancels an upload that shows no progress or has left the
 * Uploading state after 10 s, and a scan after full progress checks that the device now advertises
 * a newer firmware code. OnFinishEvent saves the new version in the stored preference, and the
 * page returns either through FinishCommand or, in the tutorial flow, by itself.
 */
using System;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using nexus.protocols.ble;
using Realms;
using Valvadex.Services.Ble;
using Valvadex.Services.Ble.Enum;
using System.Linq;
using Valvadex.TextResources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Valvadex.Services.Status;
using Valvadex.Services.Preferences;
using Prism.Logging;
using nexus.protocols.ble.scan.advertisement;
using nexus.protocols.ble.scan;
using Valvadex.UIComponentsViewModels;
using Valvadex.Models;

namespace Valvadex.ViewModels
{
    public class FirmwareProgressPageViewModel: BindableBase, INavigationAware, INavigatedAware, INavigatingAware, IConfirmNavigationAsync
    {
        /// <summary>
        /// Page states run in order from 0 to 2 in OnNavigatedTo and end at 3 or 4. OnStateUpdate
        /// gives each state a step label with an "(n/4)" counter, but the failed label has no
        /// counter.
        /// </summary>
        public const int StateDownloading = 0;
        public const int StateValidating = 1;
        public const int StateUploading = 2;
        public const int StateFinishedSuccess = 3;
        public const int StateFinishedFailed = 4;
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialog;
        private readonly IBluetoothLowEnergyAdapter _bleAdapter;
        private readonly INordicDfuHandler _dfuHandler;
        private readonly IModuleStatusChecker _moduleStatusChecker;

        private string _buttonText;
        private string _firmwareProgressText;
        private bool _isUpToDate = false;
        private bool _isFromTutorial = false;
        /// <summary>
        /// Set in OnNavigatingTo when the stored device address is null or shorter than 4
        /// characters. On Android this makes OnNavigatedTo scan for the address before the upload
        /// starts.
        /// </summary>
        private bool _isDeviceAddressNull = false;
        /// <summary>
        /// Last state reported by the DFU handler's StateEvent. Only the iOS watchdog in
        /// OnNavigatedTo reads it.
        /// </summary>
        private Valvadex.Services.Ble.Enum.NordicDfuState CurrentDFUState;
        /// <summary>
        /// Shared by the Android address scan and the iOS post-update scan. The Android path fails
        /// the update rather than start a scan while this is set.
        /// </summary>
        private bool _isScanning = false;
        /// <summary>
        /// Built in OnNavigatingTo from the stored preference. Its DeviceId matches the device in
        /// both scans, and its FirmwareCode is the baseline the iOS check compares against.
        /// </summary>
        public ScannedDevice CurrentDevice;

        private int _state;
        public int State
        {
            get => _state;
            set
            {
                // SetProperty runs OnStateUpdate only when the value really changes, so setting
                // the same state twice does not rewrite the labels.
                if (_state != value)
                {
                    SetProperty(ref _state, value, OnStateUpdate);
                }
            }
        }

        /// <summary>
        /// Its change notice is raised from OnIsUpToDate, because it has no setter of its own.
        /// </summary>
        public bool IsUpdating { get => !IsUpToDate; }
        public bool IsUpToDate
        {
            get => _isUpToDate;
            set => SetProperty(ref _isUpToDate, value, OnIsUpToDate);
        }

        private void OnIsUpToDate()
        {
            RaisePropertyChanged(nameof(IsUpdating));
        }

        private void OnStateUpdate()
        {
            switch(State)
            {
                case StateDownloading:
                    FirmwareProgressText = TextResource.FirmwareProgressPage_LabelDownloading + " (1/4)";
                    break;
                case StateValidating:
                    FirmwareProgressText = TextResource.FirmwareProgressPage_LabelValidating + " (2/4)";
                    break;
                case StateUploading:
                    FirmwareProgressText = TextResource.FirmwareProgressPage_LabelUploading + " (3/4)";
                    break;
                case StateFinishedSuccess:
                    ButtonText = TextResource.Common_Done;
                    FirmwareProgressText = TextResource.FirmwareProgressPage_LabelSuccess + " (4/4)";
                    // IsFinished is always worked out from State, but its change notice is raised
                    // only outside the tutorial flow. In the tutorial, OnFinishEvent navigates
                    // back by itself instead.
                    if (!_isFromTutorial)
                    {
                        RaisePropertyChanged(nameof(IsFinished));
                    }
                    break;
                case StateFinishedFailed:
                    ButtonText = TextResource.Common_DialogClose;
                    FirmwareProgressText = TextResource.FirmwareProgressPage_LabelFailed;
                    if (!_isFromTutorial)
                    {
                        RaisePropertyChanged(nameof(IsFinished));
                    }
                    break;
            }
        }

        public bool IsFinished { get => State == StateFinishedFailed || State == StateFinishedSuccess; }

        public string FirmwareProgressText
        {
            get => _firmwareProgressText;
            set => SetProperty(ref _firmwareProgressText, value);
        }
        public string ButtonText
        {
            get => _buttonText;
            set => SetProperty(ref _buttonText, value);
        }

        /// <summary>
        /// Download and validation each count for 10% and the DFU upload for 80%. For example, both
        /// early steps done and the upload at 0.5 gives 0.1 + 0.1 + 0.4 = 0.6. Each part is capped
        /// at 1, so the total never goes past 1.
        /// </summary>
        public float TotalProgress { get => DownloadProgress * 0.1f + ValidatingProgress * 0.1f + UpdatingProgress * 0.8f; }

        private float _downloadProgress;
        public float DownloadProgress
        {
            // The cap matters because the timed loops in OnNavigatedTo add float steps of 0.1,
            // which can end slightly above 1.
            get => Math.Min(_downloadProgress, 1.0f);
            set => SetProperty(ref _downloadProgress, value, OnProgressUpdate);
        }

        private float _validatingProgress;
        public float ValidatingProgress
        {
            get => Math.Min(_validatingProgress, 1.0f);
            set => SetProperty(ref _validatingProgress, value, OnProgressUpdate);
        }

        private float _updatingProgress;
        public float UpdatingProgress
        {
            get => Math.Min(_updatingProgress, 1.0f);
            set => SetProperty(ref _updatingProgress, value, OnProgressUpdate);
        }

        private void OnProgressUpdate()
        {
            RaisePropertyChanged(nameof(TotalProgress));

            // On iOS, once the weighted total reaches 1, success is judged from the device's own
            // advertisement and not only from the DFU handler.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                bool isDeviceFound = false;
                bool isFirmwareUpdated = false;

                if (TotalProgress.Equals(1))
                {
                    Task.Run(async () =>
                    {
                        // Marks the device as found when its id matches. It counts as updated only
                        // when the firmware code read from its last manufacturer-specific data
                        // block is greater than the code held before the update.
                        Action<IBlePeripheral> scanAction = peripheral =>
                        {
                            if (peripheral.DeviceId == CurrentDevice.DeviceId)
                            {
                                isDeviceFound = true;
                                AdvertisingManufacturerData manufacturerData = peripheral.Advertisement.ManufacturerSpecificData.LastOrDefault();
                                if (manufacturerData.Data != null && manufacturerData.CompanyId != null)
                                {
                                    HardwareInfo hardwareInfo = HardwareInfo.FromManufactureData(manufacturerData.CompanyId, manufacturerData.Data);
                                    if (hardwareInfo.FirmwareCode > CurrentDevice.HardwareInfo.FirmwareCode)
                                    {
                                        isFirmwareUpdated = true;
                                    }
                                }
                            }
                        };

                        // Waits 6 s for the device to come back, then listens for no more than 4
                        // s, as limited by the cancellation token.
                        await Task.Delay(6000);

                        ScanSettings setting = new ScanSettings
                        {
                            Mode = ScanMode.LowLatency,
                            IgnoreRepeatBroadcasts = false
                        };

                        var cts = new System.Threading.CancellationTokenSource();
                        cts.CancelAfter(TimeSpan.FromSeconds(4));

                        // Scans only while the page is still uploading. OnFinishEvent sets
                        // UpdatingProgress to 1 just before it sets a final state, so the task
                        // started by that change finds State no longer Uploading and ends.
                        if(State == StateUploading)
                        {
                            _isScanning = true;
                            // If Bluetooth is disabled, the task returns without a result and the
                            // state stays as it was.
                            if (PreferencesHelper.BleAdapterState == EnabledDisabledState.Enabled)
                            {
                                await _bleAdapter.ScanForBroadcasts(scanAction, cts.Token);
                            }
                            else
                            {
                                _isScanning = false;
                                return;
                            }

                            _isScanning = false;

                            // Checked again after the scan, so a final state set during the 4 s
                            // window by the DFU handler or the watchdog is not replaced.
                            if (State != StateUploading)
                            {
                                return;
                            }

                            // Reports through the same OnFinishEvent path the DFU handler uses,
                            // with a null sender.
                            if (isDeviceFound && isFirmwareUpdated)
                            {
                                OnFinishEvent(null, true);
                            }
                            else
                            {
                                OnFinishEvent(null, false);
                            }
                        }
                    });
                }
            }
        }

        public DelegateCommand FinishCommand { get; set; }

        public FirmwareProgressPageViewModel(INavigationService navigationService,
                                            IPageDialogService pageDialog,
                                            IBluetoothLowEnergyAdapter bleAdapter,
                                            INordicDfuHandler dfuHandler,
                                            IModuleStatusChecker moduleStatusChecker)
        {
            _navigationService = navigationService;
            _pageDialog = pageDialog;
            _bleAdapter = bleAdapter;
            _dfuHandler = dfuHandler;
            _moduleStatusChecker = moduleStatusChecker;

            // _state already holds 0, so this assignment raises no callback. That is why
            // OnStateUpdate is called directly below to fill in the first label.
            State = StateDownloading;
            DownloadProgress = 0f;
            ValidatingProgress = 0f;
            UpdatingProgress = 0f;
            OnStateUpdate();

            FinishCommand = new DelegateCommand(FinishUpdatingFirmware);

            // From here on the handler's events drive the upload phase. OnNavigatedFrom disposes
            // the handler.
            _dfuHandler.StateEvent += OnDfuStateEvent;
            _dfuHandler.ErrorEvent += OnErrorEvent;
            _dfuHandler.ProgressEvent += OnProgressEvent;
            _dfuHandler.FinishEvent += OnFinishEvent;
        }

        /// <summary>
        /// Called by the DFU handler or by the iOS verification task, so it may run off the UI
        /// thread. The tutorial navigation below is therefore sent to the main thread.
        /// </summary>
        private async void OnFinishEvent(object sender, bool success)
        {
            if (success)
            {
                UpdatingProgress = 1.0f;
                State = StateFinishedSuccess;

                // The new HardwareInfo holds only the stored model number and a code of 'A', and
                // its LatestFirmwareCode becomes the stored firmware version. The write is
                // committed only when a preference row exists, and any exception rolls it back.
                using (var db = Realm.GetInstance())
                {
                    using (var transaction = db.BeginWrite())
                    {
                        try
                        {
                            var pref = db.All<Valvadex.Core.Models.Domains.Preference>().FirstOrDefault();

                            if (pref != null)
                            {
                                int modelNo = pref.ModelNo;
                                var hwInfo = new HardwareInfo
                                {
                                    ModelNo = modelNo,
                                    FirmwareCode = 'A'
                                };

                                pref.FirmwareVersion = hwInfo.LatestFirmwareCode;
                                transaction.Commit();
                            }
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                        }
                    }
                }
            }
            else
            {
                State = StateFinishedFailed;
            }

            if(_isFromTutorial)
            {
                // In the tutorial flow the page returns by itself after 2 s and passes the outcome
                // as firmwareSuccess, without waiting for FinishCommand.
                await Task.Delay(TimeSpan.FromSeconds(2));
                var navigationParams = new NavigationParameters()
                {
                    { "FromFirmwarePage", true },
                    { "firmwareSuccess", success }
                };
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _navigationService.GoBackAsync(navigationParams, useModalNavigation: true);
                });
            }
        }

        private void OnProgressEvent(object sender, int e)
        {
            // The handler reports a percentage. For example, 45 becomes 0.45, which adds 0.36 to
            // TotalProgress.
            UpdatingProgress = e * 0.01f;
        }

        private void OnErrorEvent(object sender, string e)
        {
        }

        private void OnDfuStateEvent(object sender, NordicDfuState e)
        {
            CurrentDFUState = e;
        }

        /// <summary>
        /// Returns with a success flag that FirmwareUpdatePageViewModel.OnNavigatingTo reads so
        /// that it can pop itself as well.
        /// </summary>
        public async void FinishUpdatingFirmware()
        {
            await _navigationService.GoBackAsync(new NavigationParameters()
            {
                { "success", State == StateFinishedSuccess }
            }, useModalNavigation: true);
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            _dfuHandler?.Dispose();
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            // The sequence runs only on a fresh navigation and only when an update is needed.
            // Coming back to the page, or an up-to-date device, goes straight to the tutorial
            // check at the end.
            if (parameters.GetNavigationMode() == NavigationMode.New && !IsUpToDate)
            {
                State = StateDownloading;

                // Download and validation only run on timers. After a 1 s pause, each bar rises by
                // 0.1 every 100 ms, taking about one second per bar.
                await Task.Delay(1 * 1000);

                while (DownloadProgress < 1.0f)
                {
                    DownloadProgress += 0.1f;
                    await Task.Delay(100);
                }

                State = StateValidating;

                while (ValidatingProgress < 1.0f)
                {
                    ValidatingProgress += 0.1f;
                    await Task.Delay(100);
                }

                // On Android a missing stored address is found before the upload by scanning for
                // the device. This needs Bluetooth enabled and the GPS module available, and the
                // update fails at once if either is missing or another scan is running.
                if (Device.RuntimePlatform == Device.Android && _isDeviceAddressNull)
                {
                    if (PreferencesHelper.BleAdapterState != EnabledDisabledState.Enabled ||
                 _moduleStatusChecker.GetGpsModuleStatus() != GpsModuleStatus.Available)
                    {
                        State = StateFinishedFailed;
                        return;
                    }

                    if (_isScanning)
                    {
                        State = StateFinishedFailed;
                        return;
                    }

                    _isScanning = true;
                    ScanSettings setting = new ScanSettings
                    {
                        Mode = ScanMode.LowLatency,
                        IgnoreRepeatBroadcasts = false,
                    };

                    var cts = new System.Threading.CancellationTokenSource();
                    cts.CancelAfter(TimeSpan.FromSeconds(4));

                    await _bleAdapter.ScanForBroadcasts(setting, peripheral =>
                    {
                        // On the first matching advertisement, the formatted MAC is saved into the
                        // preference row and the 4 s scan is cancelled early. Exceptions during
                        // the write are caught and ignored, so the upload goes ahead either way.
                        if (peripheral.DeviceId == CurrentDevice.DeviceId)
                        {
                            using (var db = Realm.GetInstance())
                            using (var transaction = db.BeginWrite())
                            {
                                try
                                {
                                    var pref = db.All<Valvadex.Core.Models.Domains.Preference>().FirstOrDefault();
                                    pref.DeviceAddress = Valvadex.Support.Format.Formatter.FormatMacAddress(peripheral.Address);
                                    db.Add(pref, true);
                                    transaction.Commit();

                                    if (!cts.IsCancellationRequested)
                                    {
                                        cts.Cancel();
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }, cts.Token);
                    _isScanning = false;
                }

                await Task.Delay(500);

                State = StateUploading;

                // The DFU handler performs the upload itself. Its events update this page's
                // progress and final state.
                _dfuHandler.StartDfuUpdate();

                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    // iOS watchdog: 10 s after the start, if no progress has arrived or the
                    // handler is not in the Uploading state, the update is cancelled. Six seconds
                    // later the page is marked failed unless the handler has reported Aborted.
                    var checkingTask = Task.Run(async () =>
                    {
                        await Task.Delay(TimeSpan.FromSeconds(10));

                        if (UpdatingProgress.Equals(0) || CurrentDFUState != NordicDfuState.Uploading)
                        {
                            _dfuHandler.CancelUpdate();
                            await Task.Delay(TimeSpan.FromSeconds(6));

                            if (CurrentDFUState != NordicDfuState.Aborted)
                            {
                                State = StateFinishedFailed;
                            }
                        }
                    });
                }
            }

            // If the page was opened from the tutorial for an up-to-date device, it returns after
            // 1 s and reports success without running any update.
            if(_isFromTutorial && IsUpToDate)
            {
                await Task.Delay(TimeSpan.FromSeconds(1));
                var navigationParams = new NavigationParameters()
                {
                    { "FromFirmwarePage", true },
                    { "firmwareSuccess", true }
                };
                await _navigationService.GoBackAsync(navigationParams, useModalNavigation: true);
            }
        }

        public void OnNavigatingTo(INavigationParameters parameters)
        {
            // Read here because OnNavigatedTo, which runs after this, depends on IsUpToDate. A
            // missing or non-bool parameter counts as false.
            IsUpToDate = (parameters["IsUpToDate"] as bool?) ?? false;
            _isFromTutorial = (parameters["FromTutorial"] as bool?) ?? false;

            using (var db = Realm.GetInstance())
            {
                var pref = db.All<Valvadex.Core.Models.Domains.Preference>().FirstOrDefault();
                // Needs a stored preference row whose DeviceGuid parses as a GUID. Values out of
                // range are replaced: a firmware code outside 'A' to 'Z' becomes 'A', and a model
                // number outside 100 to 255 becomes 100, so 42 becomes 100.
                CurrentDevice = new ScannedDevice(new Guid(pref.DeviceGuid))
                {
                    DisplayName = pref.DeviceName,
                    IsRegistered = false,
                    HardwareInfo = new HardwareInfo
                    {
                        FirmwareCode = pref.FirmwareVersion >= 'A' && pref.FirmwareVersion <= 'Z' ? pref.FirmwareVersion : 'A',
                        ModelNo = pref.ModelNo >= 100 && pref.ModelNo <= 255 ? pref.ModelNo : 100
                    }
                };

                if(pref.DeviceAddress == null || pref.DeviceAddress.Length < 4)
                {
                    _isDeviceAddressNull = true;
                }
            }
        }
        
        public async Task<bool> CanNavigateAsync(INavigationParameters parameters)
        {
            // Blocks leaving the page while an update is running. Only a final state or the
            // tutorial flow lets navigation go ahead.
            if ((State == StateFinishedFailed || State == StateFinishedSuccess) || _isFromTutorial)
            {
                return true;
            }

            return false;
        }
    }
}
