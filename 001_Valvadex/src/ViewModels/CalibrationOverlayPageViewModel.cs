/*
 * Runs a head-angle calibration against the stored BLE device as a state machine through
 * Connecting, Briefing, Processing and Finished, each exposed to the view as a bool. On navigation
 * it subscribes to the connection's connect, disconnect and calibration events, loads a looping
 * beep and connects. A successful connect speaks instructions, plays the beep, sends the
 * calibration message and awaits _tcs, which the calibration event completes. An accepted result
 * stores the average head angle in the Realm preference; failures show a retry dialog or hand the
 * dialog text back to the tutorial page. The _cts and _tcs fields are shared by these handlers and
 * swapped at each attempt.
 */
using Xamarin.Essentials;
using Prism.AppModel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Plugin.SimpleAudioPlayer;
using nexus.protocols.ble;
using Valvadex.Services.Ble;
using Valvadex.Services.Ble.Enum;
using Valvadex.TextResources;
using Valvadex.Services.Database;
using Valvadex.Services.Preferences;
using BranoLia;
using ReactiveUI;
using Realms;
using Valvadex.Services.Settings;

namespace Valvadex.ViewModels
{
    public class CalibrationOverlayPageViewModel : BindableBase, INavigationAware, IDestructible, IPageLifecycleAware
    {
        #region Private Fields

        // 角度與校正判斷是否需要增加或減少
        private const float CalibrationThreshold = 2.0f;

        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialog;
        private readonly IBluetoothLowEnergyAdapter _bleAdapter;
        private readonly ITextToSpeechSettingsService _textToSpeechSettingsService;

        /// <summary>
        /// Both sets are created lazily by DeactivateWith and DestroyWith. Event subscriptions go
        /// into the deactivate set, which OnDisappearing disposes and clears.
        /// </summary>
        private CompositeDisposable _deactivateWith;
        private CompositeDisposable _destroyWith;

        /// <summary>
        /// Read from the FromTutorial navigation parameter in OnNavigatingTo, before OnNavigatedTo
        /// runs. It decides whether outcomes are returned to the calling page or handled here with
        /// dialogs.
        /// </summary>
        private bool _isFromTutorial;

        #endregion

        #region Bindable Fields

        // 記錄目前步驟狀態
        private int _state;

        // 標識是否為從 Tutor 頁面跳轉而來
        private bool _isNotFromTutorial;

        #endregion

        #region Observers

        protected CompositeDisposable DeactivateWith =>
            _deactivateWith ?? (_deactivateWith = new CompositeDisposable());

        protected CompositeDisposable DestroyWith =>
            _destroyWith ?? (_destroyWith = new CompositeDisposable());

        #endregion

        #region Bindable Properties

        public bool IsNotFromTutorial
        {
            get => _isNotFromTutorial;
            set => SetProperty(ref _isNotFromTutorial, value, OnStateChanged);
        }

        public int State
        {
            get => _state;
            // Assigning through this property raises change notifications for all four Is* flags
            // via OnStateChanged. The constructor writes _state directly, which raises nothing.
            set => SetProperty(ref _state, value, OnStateChanged);
        }

        /// <summary>
        /// Latches after the first accepted calibration response, so later responses are ignored;
        /// any rejected response resets it to false.
        /// </summary>
        private bool _isComplete;

        private void OnStateChanged()
        {
            RaisePropertyChanged(nameof(IsConnecting));
            RaisePropertyChanged(nameof(IsBriefing));
            RaisePropertyChanged(nameof(IsProcessing));
            RaisePropertyChanged(nameof(IsFinished));
        }

        #endregion

        #region Getter/Setter

        public bool IsConnecting =>
            State == StateConnecting;

        public bool IsBriefing =>
            State == StateBriefing;

        public bool IsProcessing =>
            State == StateProcessing;

        public bool IsFinished =>
            State == StateFinished;

        public const int StateConnecting = 0;
        public const int StateBriefing = 1;
        public const int StateProcessing = 2;
        public const int StateFinished = 3;

        private readonly BleDeviceConnection _connection;
        private readonly ISimpleAudioPlayer _audioPlayer;

        #endregion

        #region Commands

        public DelegateCommand DoneCommand { get; set; }

        #endregion

        #region Constructor

        public CalibrationOverlayPageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialog,
            IBluetoothLowEnergyAdapter bleAdapter,
            ITextToSpeechSettingsService textToSpeechSettingsService)
        {
            _navigationService = navigationService;
            _pageDialog = pageDialog;
            _bleAdapter = bleAdapter;
            _textToSpeechSettingsService = textToSpeechSettingsService;

            _state = StateConnecting;
            _audioPlayer = CrossSimpleAudioPlayer.Current;
            _isComplete = false;

            DoneCommand = new DelegateCommand(GoBackAsync);

            // Construction throws InvalidDataException when no Preference row exists. Guid.Parse
            // throws if DeviceGuid is not a valid GUID.
            using (var realm = Realm.GetInstance())
            {
                Core.Models.Domains.Preference preference = realm.All<Core.Models.Domains.Preference>().FirstOrDefault();
                if (preference is null)
                    throw new InvalidDataException("No device");
                _connection = new BleDeviceConnection(bleAdapter, Guid.Parse(preference.DeviceGuid));
            }
        }

        /// <summary>
        /// Loads the embedded beep and, if Load reports failure, retries once after 100 ms. Loop is
        /// set either way, so Play keeps beeping until Stop is called.
        /// </summary>
        private async Task<bool> LoadAudio()
        {
            var assembly = typeof(App).GetTypeInfo().Assembly;
            var audio = assembly.GetManifestResourceStream($"Valvadex.RawResources.Sounds.alert_on_beep.wav");
            bool result = _audioPlayer.Load(audio);
            if (!result)
            {
                // 測試延遲
                await Task.Delay(100);
                result = _audioPlayer.Load(audio);
            }
            _audioPlayer.Loop = true;
            return result;
        }

        #endregion

        #region INavigationAware

        /// <summary>
        /// Disposes the connection and the current cancellation source and stops the beep when the
        /// page is left.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            _connection?.Dispose();
            _cts?.Dispose();
            _audioPlayer?.Stop();
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            IsNotFromTutorial = !_isFromTutorial;

            // BLE 連線、斷線與校正事件
            var connectSubscription = Observable
                .FromEventPattern<EventHandler<ConnectResult>, ConnectResult>(
                    handler => _connection.ConnectedEvent += handler,
                    handler => _connection.ConnectedEvent -= handler)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(
                    result => OnConnectedEvent(result.Sender, result.EventArgs),
                    exception => { },
                    () => { })
                .DisposeWith(DeactivateWith);

            var disconnectSubscription = Observable
                .FromEventPattern<EventHandler<DisconnectResult>, DisconnectResult>(
                    handler => _connection.DisconnectedEvent += handler,
                    handler => _connection.DisconnectedEvent -= handler)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(
                    result => OnDisconnectedEvent(result.Sender, result.EventArgs),
                    exception => { },
                    () => { })
                .DisposeWith(DeactivateWith);

            var calibrationSubscription = Observable
                .FromEventPattern<EventHandler<Services.Ble.Calibration.Types.Response>, Services.Ble.Calibration.Types.Response>(
                    handler => _connection.CalibrationEvent += handler,
                    handler => _connection.CalibrationEvent -= handler)
                .Subscribe(
                    result => OnCalibrationEvent(result.Sender, result.EventArgs),
                    exception => { },
                    () => { })
                .DisposeWith(DeactivateWith);

            await LoadAudio();

            // The subscriptions exist before Connect is called, so the ConnectedEvent from this
            // connection attempt reaches OnConnectedEvent.
            _connection.Connect(false);
        }

        #endregion

        /// <summary>
        /// Wakes the awaiting OnConnectedEvent by completing _tcs with e.Success. TrySetResult does
        /// nothing if a timeout or disconnect has already completed it.
        /// </summary>
        private async void OnCalibrationEvent(object sender, Services.Ble.Calibration.Types.Response e)
        {
            if (_isComplete)
            {
                return;
            }
            // 更新並返回結果給此 ViewModel
            _tcs?.TrySetResult(e.Success);

            // Example: Success with HeadAngleStd 1.5 is accepted and HeadAngleAvg is saved, while
            // Success with 3.0 calls HandleFailure here. A response with Success false only
            // completes _tcs with false, and the failure dialog then comes from OnConnectedEvent.
            if (e.Success && e.HeadAngleStd <= CalibrationThreshold)
            {
                _isComplete = true;
                
                // A fresh source replaces the briefing's, which had the 17-second timeout armed,
                // so the success speech is not cut off by that timer.
                Interlocked.Exchange(ref _cts, new CancellationTokenSource())?.Dispose();
                try
                {
                    await TextToSpeech.SpeakAsync(TextResource.CalibrationOverlayPage_LabelSuccess, _cts.Token);
                }
                catch (OperationCanceledException)
                {
                }

                // The preference is written only if a row exists; otherwise the transaction is
                // disposed uncommitted and rolls back. Exceptions are only logged, and the flow
                // still reaches Finished.
                using (var realm = Realm.GetInstance())
                using (var transaction = realm.BeginWrite())
                {
                    try
                    {
                        Core.Models.Domains.Preference preference = realm.All<Core.Models.Domains.Preference>().FirstOrDefault();
                        // 可能未下載此 Domain 也沒登入
                        if (!(preference is null))
                        {
                            preference.HeadAngleAdjustment = e.HeadAngleAvg;
                            transaction.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex);
                    }
                }

                State = StateFinished;

                // From the tutorial, Finished shows for 1.2 s before going back with
                // calibrateSuccess true; otherwise the page stays until DoneCommand.
                if (_isFromTutorial)
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(1200));

                    var navigationParams = new NavigationParameters()
                    {
                        { "FromCalibratePage", true },
                        { "calibrateSuccess", true }
                    };
                    var navigation =
                        await _navigationService.GoBackAsync(navigationParams, true, true);

                    if (!navigation.Success)
                    {
                    }
                }
            }
            else
            {
                if (e.Success)
                    HandleFailure();
                _isComplete = false;
            }
        }

        /// <summary>
        /// Chooses the dialog text from state and connection. Still Connecting gives the
        /// device-error text, connected gives the calibration-failed text, and anything else gives
        /// the BLE-disconnected text. A fresh _cts is installed first, so the spoken failure title
        /// is not cancelled by an earlier timeout.
        /// </summary>
        private async void HandleFailure()
        {
            if (_audioPlayer.IsPlaying)
                _audioPlayer.Stop();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                Interlocked.Exchange(ref _cts, new CancellationTokenSource())?.Dispose();
                bool isConnected = _connection.State == BleConnectionState.Connected;
                var title = IsConnecting ? TextResource.Common_DialogDeviceErrorTitle :
                    isConnected ? TextResource.Common_DialogCalibrationFailedTitle :
                    TextResource.Common_DialogBleTitle;
                var content = IsConnecting ? TextResource.Common_DialogDeviceErrorContent :
                    isConnected ? TextResource.Common_DialogCalibrationFailedContent :
                    TextResource.Common_DialogBleDeviceDisconnectedContent;

                // Tutorial callers receive the title and content as navigation parameters after a
                // one-second pause, instead of a dialog here.
                if (_isFromTutorial)
                {
                    await Task.Delay(TimeSpan.FromSeconds(1));

                    var navigationParams = new NavigationParameters()
                    {
                        { "FromCalibratePage", true },
                        { "calibrateSuccess", false },
                        { "dialogTitle", title },
                        { "dialogContent", content }
                    };

                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        var navigation = await _navigationService.GoBackAsync(navigationParams, true, true);

                        if (!navigation.Success)
                        {
                        }
                    });
                }
                else
                {
                    if (isConnected)
                    {
                        await TextToSpeech.SpeakAsync(TextResource.Common_DialogCalibrationFailedTitle, _cts.Token);
                    }

                    bool retry = await _pageDialog.DisplayAlertAsync(title, content,
                        TextResource.Common_Retry, TextResource.Common_Cancel);

                    // If still connected, Retry reruns the briefing by calling OnConnectedEvent
                    // with Success; otherwise it returns to Connecting and reconnects. Cancel
                    // leaves through GoBackAsync.
                    if (retry)
                    {
                        if (_connection.State == BleConnectionState.Connected)
                        {
                            OnConnectedEvent(this, ConnectResult.Success);
                        }
                        else
                        {
                            State = StateConnecting;
                            _connection.Connect(false);
                        }
                    }
                    else
                        GoBackAsync();
                }
            });
        }

        /// <summary>
        /// Cancelling the current _cts stops any running speech and, through the registration in
        /// OnConnectedEvent, completes the waiting _tcs with false. Exceptions from Cancel,
        /// including when _cts is null, are ignored.
        /// </summary>
        private void OnDisconnectedEvent(object sender, Services.Ble.Enum.DisconnectResult e)
        {
            try
            {
                _cts.Cancel();
            }
            catch (Exception)
            {
                // no-op
            }
            
        }

        private TaskCompletionSource<bool> _tcs;
        private CancellationTokenSource _cts;
        private async void OnConnectedEvent(object sender, ConnectResult e)
        {
            if (e == ConnectResult.Success)
            {
                // Each attempt replaces both shared sources; the previous _tcs is completed with
                // false, so an earlier attempt still awaiting it finishes.
                Interlocked.Exchange(ref _cts, new CancellationTokenSource())?.Dispose();
                Interlocked.Exchange(ref _tcs, new TaskCompletionSource<bool>())?.TrySetResult(false);

                State = StateBriefing;

                bool ttsFailure = true;
                try
                {
                    // Local copies bind this attempt's token to its own task, so a later
                    // replacement of the fields cannot complete the wrong one.
                    var cts = _cts;
                    var tcs = _tcs;
                    cts.Token.Register(() =>
                    {
                        tcs.TrySetResult(false);
                    });
                    // All three prompts plus the device calibration must finish within 17 seconds.
                    // On timeout, tcs completes with false and any running speech throws
                    // OperationCanceledException.
                    cts.CancelAfter(17000);

                    // 告知用戶已與腳環連線
                    await TextToSpeech.SpeakAsync(TextResource.Tts_DeviceConnected, cts.Token);

                    // 提醒用戶進行校正動作：向正前方
                    await TextToSpeech.SpeakAsync(TextResource.CalibrationOverlayPage_LabelLookAhead, cts.Token);

                    // 告知用戶準備開始校正
                    await TextToSpeech.SpeakAsync(TextResource.CalibrationOverlayPage_LabelBeginSoon, cts.Token);
                    // ttsFailure stays true only if a speech call threw, including cancellation by
                    // timeout or disconnect.
                    ttsFailure = false;

                    State = StateProcessing;

                    // 開始校正音效播放
                    _audioPlayer.Play();

                    // 開始校正動作
                    _connection.SendCalibrationMessage();

                    // 等待校正結果
                    bool result = await _tcs.Task;

                    if (_audioPlayer.IsPlaying)
                        _audioPlayer.Stop();
                    
                    if (!result)
                    {
                        HandleFailure();
                    }
                }
                catch (Exception)
                {
                    // On Android, a throw during the prompts offers the system TTS settings and
                    // then leaves the page. Other platforms, and later failures, get the normal
                    // failure dialog.
                    if (ttsFailure && DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        bool settings = await _pageDialog.DisplayAlertAsync(
                            TextResource.Common_TtsEngineFailedTitle,
                            TextResource.Common_TtsEngineFailedContent,
                            TextResource.Common_Settings,
                            TextResource.Common_Cancel);

                        if (settings)
                        {
                            _textToSpeechSettingsService.OpenTtsSettings();
                        }

                        GoBackAsync();
                    }
                    else
                    {
                        HandleFailure();
                    }
                }
            }
            else
            {
                HandleFailure();
            }
        }

        /// <summary>
        /// Adds IsCalibrated only when State is Finished. The navigation is posted to the main
        /// thread and not awaited.
        /// </summary>
        public void GoBackAsync()
        {
            var navParams = new NavigationParameters();
            if (State == StateFinished)
            {
                navParams.Add("IsCalibrated", true);
            }
            // non-blocking
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var result = await _navigationService.GoBackAsync(navParams, true, true);
                if (!result.Success)
                {
                    
                }
            });
        }

        public void OnNavigatingTo(INavigationParameters parameters)
        {
            // A missing or non-bool FromTutorial value counts as false.
            _isFromTutorial = (parameters["FromTutorial"] as bool?) ?? false;
        }

        #region Webservice APIs

        private async Task UploadDeviceToServer(string targetDeviceGuid,
            float? headAngleAdjustment)
        {
            try
            {
                using (var api = new HttpManager())
                {
                    // 取得所有已註冊渦設備, 比對是否需要渦上傳 Device 資訊
                    var serverRegisteredDevices = await api.GetAllDevice();

                    var device = new BranoLia.Bean.Pair.BeanDevice()
                    {
                        AdjustHeadAngle = headAngleAdjustment
                    };
                    if (serverRegisteredDevices.Any(beanDevice =>
                        beanDevice.UUID == targetDeviceGuid))
                    {
                        // 如已存在 則更新裝置資訊
                        await api.UpdateDevice(targetDeviceGuid, device);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }

        #endregion

        public void Destroy()
        {
            _destroyWith?.Dispose();
            _destroyWith = null;
        }

        public void OnAppearing()
        {
            
        }

        /// <summary>
        /// Disposes the subscriptions made in OnNavigatedTo and clears the field, so the next
        /// arrival subscribes into a fresh set rather than a disposed one.
        /// </summary>
        public void OnDisappearing()
        {
            _deactivateWith?.Dispose();
            _deactivateWith = null;
        }
    }
}
