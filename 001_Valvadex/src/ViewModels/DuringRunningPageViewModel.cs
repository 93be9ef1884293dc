/*
 * Drives the screen shown during a run by keeping three local states (the overall run monitor
 * state, the GPS state and the Bluetooth connection state) and turning them into bound flags and
 * button availability. It reaches the background service and the run monitor only through
 * MessagingCenter: request methods send named messages, and response handlers subscribed on
 * navigation update the states. On first navigation it subscribes and asks for the background
 * service state. A StateOn reply then asks the monitor for its state, StateOff asks for the
 * service to start, and the monitor's created reply starts TTS setup and the Bluetooth and GPS
 * connection. Bluetooth and GPS results feed one transition routine, and the
 * _isInInitializingState flag decides whether a failure means preparation failed or the running
 * session is paused. A finish or cancel reply navigates away, and the finish reply also drops the
 * subscriptions.
 */
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.Core.Models.Domains;
using Valvadex.Ipc;
using Valvadex.Models.Beans;
using Valvadex.Services.Ble.Enum;
using Valvadex.Services.Monitor.Enum;
using Valvadex.Services.Preferences;
using Valvadex.Support.Math;
using Realms;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace Valvadex.ViewModels
{
    /// <summary>
    /// Implements both requester interfaces itself, so every request is sent with this instance as
    /// the sender and every subscription is keyed to this instance; both listener sets have to be
    /// unregistered when the page goes away.
    /// </summary>
    public class DuringRunningPageViewModel : BindableBase, INavigatedAware,
        IBackgroundServiceRequester, IRunningMonitorRequester
    {
        // properties
        private readonly INavigationService _navigationService;
        private readonly IUserDialogs _userDialog;

        /// <summary>
        /// Set to true both when the background service reports it has started and when the monitor
        /// reports it was created; nothing in this class sets it back to false.
        /// </summary>
        private bool _isMonitorCreated = false;
        public bool IsMonitorCreated
        {
            get => _isMonitorCreated;
            set => SetProperty(ref _isMonitorCreated, value);
        }

        
        // 러닝 모니터 상태
        // 러닝 모니터 준비 화면 가릴지 실행 화면 보일지 결정
        private RunningMonitorState _monitorState;
        /// <summary>
        /// The inequality check means OnMonitorStateChanged runs only on a real transition, so
        /// assigning the current state again raises nothing.
        /// </summary>
        public RunningMonitorState MonitorState
        {
            get => _monitorState;
            set
            {
                if (_monitorState != value)
                    SetProperty(ref _monitorState, value, OnMonitorStateChanged);
            }
        }
        /// <summary>
        /// True for all three paused variants, so a pause caused by a lost or reconnecting
        /// Bluetooth link shows the same as a user pause.
        /// </summary>
        public bool IsMonitorPaused
        {
            get => MonitorState == RunningMonitorState.Paused || MonitorState == RunningMonitorState.PausedDisconnected
                || MonitorState == RunningMonitorState.PausedReconnecting;
        }

        /// <summary>
        /// This and the two button flags have no backing field and are recomputed from MonitorState
        /// on each read, so they reach the view only through the notifications raised in
        /// OnMonitorStateChanged.
        /// </summary>
        public bool IsPrepareViewVisible
        {
            get => MonitorState.IsInMainOverlayStage();
        }

        public bool MainButtonEnabled
        {
            get => MonitorState.IsMainActionEnable();
        }

        /// <summary>
        /// Uses the same IsMainActionEnable test as MainButtonEnabled, so both buttons are enabled
        /// and disabled together.
        /// </summary>
        public bool SecondaryButtonEnabled
        {
            get => MonitorState.IsMainActionEnable();
        }


        /// <summary>
        /// Starts true and becomes false the first time MonitorState becomes Running; nothing here
        /// sets it back. While true, errors lead to Failed and the secondary button cancels; once
        /// false, errors lead to a paused state and the secondary button finishes the run.
        /// </summary>
        private bool _isInInitializingState = true;
        /// <summary>
        /// Runs as the SetProperty callback after the field is updated, so each computed flag is
        /// re-read against the new state.
        /// </summary>
        private void OnMonitorStateChanged()
        {
            this.RaisePropertyChanged(nameof(IsMonitorPaused));
            this.RaisePropertyChanged(nameof(IsPrepareViewVisible));
            this.RaisePropertyChanged(nameof(MainButtonEnabled));
            this.RaisePropertyChanged(nameof(SecondaryButtonEnabled));

            if (MonitorState == RunningMonitorState.Running)
                _isInInitializingState = false;
        }


        // Gps 상태, 연결 초기화에 사용
        private LocationMonitorState _locationState;
        /// <summary>
        /// Starts as Initializing outdoors and NotUsed indoors (see the constructor), and
        /// StartConnect reads it to decide whether GPS setup must be requested.
        /// </summary>
        public LocationMonitorState LocationState
        {
            get => _locationState;
            set
            {
                if (_locationState != value)
                    SetProperty(ref _locationState, value, OnLocationStateChanged);
            }
        }

        /// <summary>
        /// Each of these three flags matches exactly one state, so at most one of them is true;
        /// NotUsed leaves all three false.
        /// </summary>
        public bool IsLocationFailed { get => LocationState == LocationMonitorState.Failed; }

        public bool IsLocationInitializing { get => LocationState == LocationMonitorState.Initializing; }

        public bool IsLocationReady { get => LocationState == LocationMonitorState.Ready; }

        private void OnLocationStateChanged()
        {
            this.RaisePropertyChanged(nameof(IsLocationFailed));
            this.RaisePropertyChanged(nameof(IsLocationInitializing));
            this.RaisePropertyChanged(nameof(IsLocationReady));
        }

        // 블루투스 연결 상태
        private BleConnectionState _connectionState;
        /// <summary>
        /// Starts as Disconnected, so the first StartConnect always requests a Bluetooth
        /// connection.
        /// </summary>
        public BleConnectionState ConnectionState
        {
            get => _connectionState;
            set
            {
                if (_connectionState != value)
                    SetProperty(ref _connectionState, value, OnConnectionStateChanged);
            }
        }

        /// <summary>
        /// Only Disconnected counts as lost; Connecting leaves IsConnectionLost false.
        /// </summary>
        public bool IsConnectionLost { get => ConnectionState == BleConnectionState.Disconnected; }

        public bool IsConnecting { get => ConnectionState == BleConnectionState.Connecting; }

        public bool IsConnected { get => ConnectionState == BleConnectionState.Connected; }

        private void OnConnectionStateChanged()
        {
            this.RaisePropertyChanged(nameof(IsConnectionLost));
            this.RaisePropertyChanged(nameof(IsConnecting));
            this.RaisePropertyChanged(nameof(IsConnected));
        }

        
        // 실외/실내 상황 여부
        public bool IsOutdoor { get => PreferencesHelper.IsOutdoor; }

        // 화면 표시를 위한 러닝 데이터
        private double _distance;
        /// <summary>
        /// The display values are filled only from OnResponseRunningMonitorBriefed, and the units
        /// of Distance and Speed follow IsMetric at the time of each briefing.
        /// </summary>
        public double Distance
        {
            get => _distance;
            set => SetProperty(ref _distance, value);
        }

        private double _speed;
        public double Speed
        {
            get => _speed;
            set => SetProperty(ref _speed, value);
        }

        private TimeSpan _currentPace;
        public TimeSpan CurrentPace
        {
            get => _currentPace;
            set => SetProperty(ref _currentPace, value);
        }

        private TimeSpan _averagePace;
        public TimeSpan AveragePace
        {
            get => _averagePace;
            set => SetProperty(ref _averagePace, value);
        }

        private TimeSpan _duration;
        public TimeSpan Duration
        {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }

        /// <summary>
        /// Read from preferences on every access; no change notification is raised for it here.
        /// </summary>
        public bool IsMetric { get => PreferencesHelper.IsMetric; }


        // commands
        public DelegateCommand MainActionCommand { get; private set; }
        public DelegateCommand SecondaryActionCommand { get; private set; }
        /// <summary>
        /// Pause and Resume only send a request when the state allows it; the state itself changes
        /// only when the monitor's reply arrives.
        /// </summary>
        public DelegateCommand PauseCommand { get; private set; }
        public DelegateCommand ResumeCommand { get; private set; }
        public DelegateCommand OpenVoiceFeedbackSettingCommand { get; private set; }

        /// <summary>
        /// One button whose meaning depends on MonitorState. Ready starts the run, Failed retries
        /// only the failed parts of preparation, and PausedDisconnected retries Bluetooth. In any
        /// other state, for example Connecting or Running, a press does nothing.
        /// </summary>
        private void MainAction()
        {
            if (MonitorState == RunningMonitorState.Ready)
            {
                StartRunning();
            }
            else if (MonitorState == RunningMonitorState.Failed)
            {
                StartConnect();
            }
            else if (MonitorState == RunningMonitorState.PausedDisconnected)
            {
                StartReconnect();
            }
            else
            {
                // do nothing
            }
        }

        /// <summary>
        /// Before the run has first reached Running, this cancels the preparation; afterwards it
        /// finishes the run. Each path still checks the state through IsCancellable or IsFinishable
        /// before sending.
        /// </summary>
        private void SecondaryAction()
        {
            if (_isInInitializingState)
            {
                Cancel();
            }
            else
            {
                Stop(); // 러닝 종료
            }
        }

        /// <summary>
        /// Pauses the run and then opens the feedback sensitivity page modally. The loading dialog
        /// stays up until the awaited navigation returns, and the using block then disposes it.
        /// </summary>
        private async void OpenVoiceFeedbackSetting()
        {
            using (UserDialogs.Instance.Loading("", maskType: MaskType.Black)) // 네비게이팅 로딩 동안 화면이 까매지는 오류 방지
            {
                // Pause sends a request only when MonitorState is Running; the paused state is set
                // later by OnResponseRunningMonitorPaused, not by this call.
                await System.Threading.Tasks.Task.Run(() => Pause()); // 음성 피드백 설정하는 동안은 러닝 일시정지

                var result = await _navigationService.NavigateAsync("RootNavigationPage/FeedbackSensitivitySettingPage", useModalNavigation: true);
                if (!result.Success)
                {

                }
            }
        }


        // 러닝 모니터 제어
        private void StartRunning()
        {
            // Only moves to Starting and asks the monitor to start. Running is set by the success
            // reply; a failure reply sets Failed or PausedDisconnected.
            MonitorState = RunningMonitorState.Starting;

            RequestRunningMonitorStart();
        }


        // 블루투스 연결과 Gps 초기화 중 문제가 있는 것만 다시 시작
        private void StartConnect()
        {
            // Enters Connecting first and then retries only what is missing. The Bluetooth and GPS
            // replies both go through HandleConnectingStateChange, which moves the state on to
            // Ready or Failed.
            MonitorState = RunningMonitorState.Connecting;

            var isBleDisconnected = ConnectionState == BleConnectionState.Disconnected;
            // Anything but Ready counts as not initialized, NotUsed included. Indoors the GPS
            // request is therefore still sent with IsOutdoor false, and its success reply maps
            // back to NotUsed.
            var isGpsNotInitialized = LocationState != LocationMonitorState.Ready; // 실외는 생성자에서 Initializing 으로 시작

            // 문제 상황이 아니면 바로 연결됨으로 넘어가기
            if (!isBleDisconnected && !isGpsNotInitialized)
            {
                // Bluetooth counts as fine unless it is exactly Disconnected, so with GPS Ready
                // and Bluetooth Connected or Connecting nothing is requested and the state goes
                // straight to Ready.
                MonitorState = RunningMonitorState.Ready;
                return;
            }

            // 블루투스 연결이 끊어져 있으면 연결 시작
            if (isBleDisconnected)
            {
                // Set before the request, so that if the GPS reply arrives first,
                // HandleConnectingStateChange sees a connection still pending and keeps
                // MonitorState at Connecting.
                ConnectionState = BleConnectionState.Connecting;

                // Every constructor argument is replaced inside the using block, so the sent
                // setting carries the stored device id and the user's height.
                var setting = new BleConnectSetting(Guid.Empty, 1.7f, 80, false);
                using (var realm = Realm.GetInstance())
                {
                    var preference = realm.All<Preference>().FirstOrDefault();
                    // Requires a Preference record with a parseable DeviceGuid. With no record,
                    // FirstOrDefault returns null and the property read throws; a malformed string
                    // makes Guid.Parse throw FormatException.
                    var deviceGuid = Guid.Parse(preference.DeviceGuid);

                    var user = realm.All<User>().FirstOrDefault();

                    setting.DeviceGuid = deviceGuid;
                    // Falls back to User.DEFAULT_HEIGHT when no User record exists.
                    setting.Height = user?.Height ?? User.DEFAULT_HEIGHT;
                    setting.StepCountOffset = 80;
                    setting.AutoStart = false;
                }

                RequestRunningMonitorBleConnect(setting);
            }

            // Gps 가 초기화되지 않았으면 초기화 시작
            if (isGpsNotInitialized)
            {
                // Set before the request so that a Failed or NotUsed GPS state shows as in
                // progress during the retry; the view then sees IsLocationInitializing become
                // true.
                LocationState = LocationMonitorState.Initializing;
                RequestRunningMonitorGpsInitialize(IsOutdoor);
            }
        }

        /// <summary>
        /// Called only from MainAction in PausedDisconnected. It leaves GPS untouched and requests
        /// Bluetooth only if the link is still Disconnected.
        /// </summary>
        private void StartReconnect()
        {
            MonitorState = RunningMonitorState.PausedReconnecting;

            if (ConnectionState == BleConnectionState.Disconnected)
            {
                ConnectionState = BleConnectionState.Connecting;
                var setting = new BleConnectSetting(Guid.Empty, 1.7f, 80, false);
                using (var realm = Realm.GetInstance())
                {
                    var preference = realm.All<Preference>().FirstOrDefault();
                    var deviceGuid = Guid.Parse(preference.DeviceGuid);

                    var user = realm.All<User>().FirstOrDefault();

                    setting.DeviceGuid = deviceGuid;
                    setting.Height = user?.Height ?? User.DEFAULT_HEIGHT;
                    setting.StepCountOffset = 80;
                    // Unlike in StartConnect, AutoStart is true here. The reply still goes through
                    // HandleConnectingStateChange, which after the run has started gives
                    // PausedReconnecting on success and PausedDisconnected on failure.
                    setting.AutoStart = true;
                }

                RequestRunningMonitorBleConnect(setting);
            }
        }

        private void Pause()
        {
            if (MonitorState == RunningMonitorState.Running)
            {
                RequestRunningMonitorPause();
            }
        }

        private void Resume()
        {
            // Only the plain Paused state can be resumed; the disconnected and reconnecting pause
            // states ignore this command.
            if (MonitorState == RunningMonitorState.Paused)
            {
                RequestRunningMonitorResume();
            }
        }

        private void Stop()
        {
            // Finishing and cancelling are each gated by an extension check on MonitorState, so a
            // press in a state that check rejects sends nothing.
            if (MonitorState.IsFinishable())
            {
                RequestRunningMonitorFinish();
            }
        }

        private void Cancel()
        {
            if (MonitorState.IsCancellable())
            {
                RequestRunningMonitorCancel();
            }
        }

        /// <summary>
        /// The initial states are written to the fields directly, bypassing the setters, so no
        /// change callbacks or notifications fire during construction.
        /// </summary>
        public DuringRunningPageViewModel(INavigationService navigationService,
            IUserDialogs userDialog)
        {
            _navigationService = navigationService;
            _userDialog = userDialog;
            PauseCommand = new DelegateCommand(Pause);
            ResumeCommand = new DelegateCommand(Resume);
            MainActionCommand = new DelegateCommand(MainAction);
            SecondaryActionCommand = new DelegateCommand(SecondaryAction);
            OpenVoiceFeedbackSettingCommand = new DelegateCommand(OpenVoiceFeedbackSetting);

            _monitorState = RunningMonitorState.Initializing;
            _locationState = PreferencesHelper.IsOutdoor ? LocationMonitorState.Initializing : LocationMonitorState.NotUsed;
            _connectionState = BleConnectionState.Disconnected;
        }

        /// <summary>
        /// Drops both listener sets with the same pair of calls that OnNavigatedFrom makes on back
        /// navigation and that the finish handler makes.
        /// </summary>
        public void Destroy()
        {
            UnRegisterBackgroundServiceResponseListener();
            UnRegisterRunningMonitorResponseListener();
        }


#region IBackgroundServiceRequester
/// <summary>
/// Each handler receives only messages sent under that name with sender type
/// IBackgroundServiceResponser and the matching argument type.
/// </summary>
public void RegisterBackgroundServiceResponseListener()
{
    MessagingCenter.Subscribe<IBackgroundServiceResponser, BackgroundServiceConsts.State>(this, "StatedBackgroundService", OnResponseBackgroundServiceState);
    MessagingCenter.Subscribe<IBackgroundServiceResponser>(this, "StartedBackgroundService", OnResponseBackgroundServiceStarted);
    MessagingCenter.Subscribe<IBackgroundServiceResponser>(this, "FinishedBackgroundService", OnResponseBackgroundServiceFinished);
}

public void UnRegisterBackgroundServiceResponseListener()
{
    MessagingCenter.Unsubscribe<IBackgroundServiceResponser, BackgroundServiceConsts.State>(this, "StatedBackgroundService");
    MessagingCenter.Unsubscribe<IBackgroundServiceResponser>(this, "StartedBackgroundService");
    MessagingCenter.Unsubscribe<IBackgroundServiceResponser>(this, "FinishedBackgroundService");
}

/// <summary>
/// StateOn and StateOff are the only values handled; any other value throws
/// ArgumentOutOfRangeException.
/// </summary>
public void OnResponseBackgroundServiceState(IBackgroundServiceResponser backgroundServiceResponser, BackgroundServiceConsts.State state)
{
    switch (state)
    {
        case BackgroundServiceConsts.State.StateOn: // 필요한 백그라운드 서비스가 모두 실행 중이면, 화면 표시를 위한 러닝 모니터 정보 요청 시작
            RequestRunningMonitorState();
            break;
        case BackgroundServiceConsts.State.StateOff: // 백그라운드 서비스 중 하나라도 실행 중이 않으면, 백그라운드 서비스 시작 명령
            RequestBackgroundServiceStart();
            break;
        default:
            throw new ArgumentOutOfRangeException(nameof(state), state, null);
    }
}

/// <summary>
/// Only marks the monitor as created; the connection steps start from
/// OnResponseRunningMonitorCreated instead.
/// </summary>
public void OnResponseBackgroundServiceStarted(IBackgroundServiceResponser backgroundServiceResponser)
{
    IsMonitorCreated = true;
}

public void OnResponseBackgroundServiceFinished(IBackgroundServiceResponser backgroundServiceResponser)
{
    // do nothing
}


/// <summary>
/// Each request is sent with sender type IBackgroundServiceRequester, and MessagingCenter delivers
/// it only to subscribers registered for that type and name.
/// </summary>
public void RequestBackgroundServiceState()
{
    MessagingCenter.Send<IBackgroundServiceRequester>(this, "StateBackgroundService");
}

public void RequestBackgroundServiceStart()
{
    MessagingCenter.Send<IBackgroundServiceRequester>(this, "StartBackgroundService");
}

public void RequestBackgroundServiceFinish()
{
    MessagingCenter.Send<IBackgroundServiceRequester>(this, "FinishBackgroundService");
}
#endregion


#region IRunningMonitorRequester // 러닝 모니터에 러닝 서비스/GPS/TTS 조작과 정보 요청
/// <summary>
/// Every Subscribe here has a matching Unsubscribe below with the same name and type arguments.
/// MessagingCenter matches on both, so a payload type changed in only one place leaves the
/// subscription in place after unregistering.
/// </summary>
public void RegisterRunningMonitorResponseListener()
{
    MessagingCenter.Subscribe<IRunningMonitorResponser>(this, "CreatedRunningMonitor", OnResponseRunningMonitorCreated);
    MessagingCenter.Subscribe<IRunningMonitorResponser, CommandResult>(this, "BleConnectedRunningMonitor", OnResponseRunningMonitorBleConnected);
    MessagingCenter.Subscribe<IRunningMonitorResponser, CommandResult>(this, "GpsInitializedRunningMonitor", OnResponseRunningMonitorGpsInitialized);
    MessagingCenter.Subscribe<IRunningMonitorResponser, CommandResult>(this, "TtsInitializedRunningMonitor", OnResponseRunningMonitorTtsInitialized);
    MessagingCenter.Subscribe<IRunningMonitorResponser, CommandResult>(this, "CancelledRunningMonitor", OnResponseRunningMonitorCancelled);
    MessagingCenter.Subscribe<IRunningMonitorResponser, CommandResult>(this, "StartedRunningMonitor", OnResponseRunningMonitorStarted);
    MessagingCenter.Subscribe<IRunningMonitorResponser, CommandResult>(this, "PausedRunningMonitor", OnResponseRunningMonitorPaused);
    MessagingCenter.Subscribe<IRunningMonitorResponser, CommandResult>(this, "ResumedRunningMonitor", OnResponseRunningMonitorResumed);
    MessagingCenter.Subscribe<IRunningMonitorResponser, long>(this, "FinishedRunningMonitor", OnResponseRunningMonitorFinished);
    MessagingCenter.Subscribe<IRunningMonitorResponser, MonitorState>(this, "StatedRunningMonitor", OnResponseRunningMonitorStated);
    MessagingCenter.Subscribe<IRunningMonitorResponser, Briefing>(this, "BriefedRunningMonitor", OnResponseRunningMonitorBriefed);
    MessagingCenter.Subscribe<IRunningMonitorResponser>(this, "ConnectionLostRunningMonitor", OnResponseRunningMonitorConnectionLost);
    MessagingCenter.Subscribe<IRunningMonitorResponser>(this, "GpsDisabledRunningMonitor", OnResponseRunningMonitorGpsDiabled);
    MessagingCenter.Subscribe<IRunningMonitorResponser>(this, "GpsEnabledRunningMonitor", OnResponseRunningMonitorGpsEnabled);
}

public void UnRegisterRunningMonitorResponseListener()
{
    MessagingCenter.Unsubscribe<IRunningMonitorResponser>(this, "CreatedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, CommandResult>(this, "BleConnectedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, CommandResult>(this, "GpsInitializedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, CommandResult>(this, "TtsInitializedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, CommandResult>(this, "CancelledRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, CommandResult>(this, "StartedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, CommandResult>(this, "PausedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, CommandResult>(this, "ResumedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, long>(this, "FinishedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, MonitorState>(this, "StatedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser, Briefing>(this, "BriefedRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser>(this, "ConnectionLostRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser>(this, "GpsDisabledRunningMonitor");
    MessagingCenter.Unsubscribe<IRunningMonitorResponser>(this, "GpsEnabledRunningMonitor");
}


/// <summary>
/// Start of preparation. TTS setup is requested but its reply is ignored, and StartConnect then
/// moves to Connecting and requests Bluetooth and GPS as needed.
/// </summary>
public void OnResponseRunningMonitorCreated(IRunningMonitorResponser responser)
{
    IsMonitorCreated = true;

    RequestRunningMonitorTtsInitialize();
    StartConnect();
}

/// <summary>
/// Any result other than Success counts as Disconnected.
/// </summary>
public void OnResponseRunningMonitorBleConnected(IRunningMonitorResponser responser, CommandResult commandResult)
{
    // 블루투스 연결 상태 변경
    if (commandResult == CommandResult.Success)
    {
        ConnectionState = BleConnectionState.Connected;
    }
    else
    {
        ConnectionState = BleConnectionState.Disconnected;
    }

    HandleConnectingStateChange();
}

/// <summary>
/// Indoors a success gives NotUsed rather than Ready, and HandleConnectingStateChange treats the
/// two alike.
/// </summary>
public void OnResponseRunningMonitorGpsInitialized(IRunningMonitorResponser responser, CommandResult commandResult)
{
    // Gps 상태 변경
    if (commandResult == CommandResult.Success)
    {
        // Gps 를 쓰지 않는 실내 상황이면 NotUsed 로 처리
        LocationState = PreferencesHelper.IsOutdoor ? LocationMonitorState.Ready : LocationMonitorState.NotUsed;
    }
    else
    {
        LocationState = LocationMonitorState.Failed;
    }

    HandleConnectingStateChange();
}

/// <summary>
/// Example, outdoors during preparation: Bluetooth succeeds while GPS is still Initializing, so the
/// state stays Connecting. When GPS then succeeds, Ready with Connected gives Ready. If GPS fails
/// instead, Failed with Connected falls through to Failed.
/// </summary>
private void HandleConnectingStateChange()
{
    // 러닝모니터 상태가 준비중이었을 때는 블루투스 연결, Gps 초기화 연결에 따라 전이하기
    if (_isInInitializingState)
    {
        if (LocationState == LocationMonitorState.Initializing || ConnectionState == BleConnectionState.Connecting)
        {
            MonitorState = RunningMonitorState.Connecting;
        }
        // 블루투스 연결 됐는데 실내 조건이면 Gps 완료된 것으로 보고 ready, 블루투스 연결 됐는데 실외면 gps 도 완료된 다는 보고 ready, 나머지 상황은 실패
        else if ((LocationState == LocationMonitorState.NotUsed || LocationState == LocationMonitorState.Ready) && ConnectionState == BleConnectionState.Connected)
        {
            MonitorState = RunningMonitorState.Ready;
        }
        else
        {
            MonitorState = RunningMonitorState.Failed;
        }
    }
    // 러닝모니터 상태가 러닝을 수행하고 있었으면 일시정지 상태로 전이
    else
    {
        // Once the run has started, any Bluetooth or GPS reply ends here. A successful reconnect
        // leaves the state at PausedReconnecting rather than Running, so the run stays paused
        // until another state change arrives.
        if (ConnectionState == BleConnectionState.Connected)
        {
            MonitorState = RunningMonitorState.PausedReconnecting;
        }
        else
        {
            MonitorState = RunningMonitorState.PausedDisconnected;
        }
    }
}

public void OnResponseRunningMonitorTtsInitialized(IRunningMonitorResponser responser, CommandResult commandResult)
{
    // do nothing, 목소리가 없으면 안만들면 그만이지 굳이 소리가 나와야 러닝 시작이 되는게 아니기 때문
}

/// <summary>
/// Only a successful cancel leaves the page, by going back modally; a failed reply changes nothing.
/// </summary>
public async void OnResponseRunningMonitorCancelled(IRunningMonitorResponser responser, CommandResult commandResult)
{
    if (commandResult == CommandResult.Success)
    {
        var result = await _navigationService.GoBackAsync(useModalNavigation: true);
        if (!result.Success)
        {

        }
    }
}

/// <summary>
/// A failed start during preparation becomes Failed, so the main button offers the connection
/// retry.
/// </summary>
public void OnResponseRunningMonitorStarted(IRunningMonitorResponser responser, CommandResult commandResult)
{
    if (commandResult == CommandResult.Success)
    {
        MonitorState = RunningMonitorState.Running;
    }
    // 실패하면 준비 단계 여부에 따라 상태 설정
    else
    {
        if (_isInInitializingState)
        {
            MonitorState = RunningMonitorState.Failed;
        }
        else
        {
            MonitorState = RunningMonitorState.PausedDisconnected;
        }
    }
}

/// <summary>
/// The paused variant follows the Bluetooth state at the moment of the reply; a failed pause reply
/// changes nothing.
/// </summary>
public void OnResponseRunningMonitorPaused(IRunningMonitorResponser responser, CommandResult commandResult)
{
    if (commandResult == CommandResult.Success)
    {
        // 연결 상황에 따라 일시정지 상태 설정
        if (ConnectionState == BleConnectionState.Connected)
        {
            MonitorState = RunningMonitorState.Paused;
        }
        else if (ConnectionState == BleConnectionState.Connecting)
        {
            MonitorState = RunningMonitorState.PausedReconnecting;
        }
        else
        {
            MonitorState = RunningMonitorState.PausedDisconnected;
        }
    }
}

public void OnResponseRunningMonitorResumed(IRunningMonitorResponser responser, CommandResult commandResult)
{
    if (commandResult == CommandResult.Success)
    {
        MonitorState = RunningMonitorState.Running;
    }
}

/// <summary>
/// A non-negative value is used as the record index passed to SaveRunningPage with unsaved set to
/// false; a negative value means nothing to save, and the page goes back instead. Both navigations
/// are posted to the main thread, and both listener sets are unsubscribed in this handler either
/// way.
/// </summary>
public async void OnResponseRunningMonitorFinished(IRunningMonitorResponser responser, long tempRunningRecordIndex)
{
    if (tempRunningRecordIndex >= 0)
    {
        MonitorState = RunningMonitorState.Finishing;

        // 메인 스레드에서 화면 이동 처리
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            var param = new NavigationParameters();
            param.Add("recordIndex", tempRunningRecordIndex);
            param.Add("unsaved", false);
            // The leading ../ makes Prism remove this page as it navigates, so the save page
            // replaces the running page rather than stacking on top of it.
            var result = await _navigationService.NavigateAsync("../SaveRunningPage", param);
            if (!result.Success)
            {

            }
        });
    }
    else // 저장할 러닝 기록이 없으면 이전 화면으로 돌아가기
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            var result = await _navigationService.GoBackAsync(useModalNavigation: true);
            if (!result.Success)
            {

            }
        });
    }

    UnRegisterBackgroundServiceResponseListener();
    UnRegisterRunningMonitorResponseListener();
}

/// <summary>
/// Maps the monitor's reported state onto the local one; any other reported value leaves the
/// current state unchanged. A reported Running also clears _isInInitializingState through
/// OnMonitorStateChanged, so the secondary button then finishes instead of cancelling.
/// </summary>
public void OnResponseRunningMonitorStated(IRunningMonitorResponser responser, MonitorState state)
{
    switch (state)
    {
        case Ipc.MonitorState.Created:
            MonitorState = RunningMonitorState.Initializing;
            break;
        case Ipc.MonitorState.Ready:
            MonitorState = RunningMonitorState.Ready;
            break;
        case Ipc.MonitorState.Paused:
            MonitorState = RunningMonitorState.Paused;
            break;
        case Ipc.MonitorState.Finishing:
            MonitorState = RunningMonitorState.Finishing;
            break;
        case Ipc.MonitorState.Running:
            MonitorState = RunningMonitorState.Running;
            break;
    }
}

/// <summary>
/// Speed and distance follow IsMetric, while both paces always use the per-kilometre conversion. A
/// missing speed or distance gives 0 or a zero pace. Average pace comes from total distance over
/// recorded time, and a NaN speed is reset to 0 after it is set.
/// </summary>
public void OnResponseRunningMonitorBriefed(IRunningMonitorResponser responser, Briefing breifing)
{
    if(breifing != null)
    {
        Speed = (IsMetric ? breifing.CurrentSpeed?.ToKph() : breifing.CurrentSpeed?.ToMiph()) ?? 0;
        Distance = (IsMetric ? breifing.TotalDistance?.ToKiloMeter() : breifing.TotalDistance?.ToMiles()) ?? 0;
        CurrentPace = breifing.CurrentSpeed?.ToPaceKm() ?? TimeSpan.Zero;
        AveragePace = new Speed(breifing.TotalDistance ?? new Distance(0d), breifing.RecordingTime)?.ToPaceKm() ?? TimeSpan.Zero;
        Duration = breifing.RecordingTime;

        if (double.IsNaN(Speed))
            Speed = 0;
    }
}

/// <summary>
/// Unlike a failed connect reply, this skips HandleConnectingStateChange and sets the state
/// directly. It gives Failed during preparation and PausedDisconnected once the run has started,
/// which is the state where the main button retries Bluetooth.
/// </summary>
public void OnResponseRunningMonitorConnectionLost(IRunningMonitorResponser responser)
{
    ConnectionState = BleConnectionState.Disconnected;

    if (_isInInitializingState)
    {
        MonitorState = RunningMonitorState.Failed;
    }
    else
    {
        MonitorState = RunningMonitorState.PausedDisconnected;
    }
}

public void OnResponseRunningMonitorGpsDiabled(IRunningMonitorResponser responser)
{

}

public void OnResponseRunningMonitorGpsEnabled(IRunningMonitorResponser responer)
{

}


public void RequestRunningMonitorBleConnect(BleConnectSetting setting)
{
    MessagingCenter.Send<IRunningMonitorRequester, BleConnectSetting>(this, "BleConnectRunningMonitor", setting);
}

/// <summary>
/// The indoor or outdoor flag travels as the message argument; the reply comes back as
/// GpsInitializedRunningMonitor.
/// </summary>
public void RequestRunningMonitorGpsInitialize(bool isOutdoor)
{
    MessagingCenter.Send<IRunningMonitorRequester, bool>(this, "GpsInitializeRunningMonitor", isOutdoor);
}

public void RequestRunningMonitorTtsInitialize()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "TtsInitializeRunningMonitor");
}


public void RequestRunningMonitorCancel()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "CancelRunningMonitor");
}

public void RequestRunningMonitorStart()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "StartRunningMonitor");
}

public void RequestRunningMonitorRestart()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "RestartRunningMonitor");
}

public void RequestRunningMonitorPause()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "PauseRunningMonitor");
}

public void RequestRunningMonitorResume()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "ResumeRunningMonitor");
}

public void RequestRunningMonitorFinish()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "FinishRunningMonitor");
}


/// <summary>
/// The reply arrives as StatedRunningMonitor and is mapped in OnResponseRunningMonitorStated.
/// </summary>
public void RequestRunningMonitorState()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "StateRunningMonitor");
}

public void RequestRunningMonitorBrief()
{
    MessagingCenter.Send<IRunningMonitorRequester>(this, "BriefRunningMonitor");
}
#endregion


/// <summary>
/// Only back navigation unsubscribes. Forward navigation, such as opening the modal settings page,
/// keeps the listeners, so replies still update this page while it is covered.
/// </summary>
public void OnNavigatedFrom(INavigationParameters parameters)
{
    if (parameters.GetNavigationMode() == NavigationMode.Back)
    {
        UnRegisterBackgroundServiceResponseListener();
        UnRegisterRunningMonitorResponseListener();
    }
}

/// <summary>
/// Subscribes only on New navigation, so returning from the settings page does not subscribe a
/// second time. The state request that follows starts the chain of background service replies.
/// </summary>
public void OnNavigatedTo(INavigationParameters parameters)
{
    if (parameters.GetNavigationMode() == NavigationMode.New)
    {
        RegisterBackgroundServiceResponseListener();
        RegisterRunningMonitorResponseListener();

        RequestBackgroundServiceState();
    }
}
    }
}
