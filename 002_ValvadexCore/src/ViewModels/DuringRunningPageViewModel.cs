/*
 * Drives the screen shown during a run by exchanging request and response messages through
 * MessagingCenter with a background service and a running monitor that live elsewhere in the app.
 * On load it subscribes to every response and asks for the background service state. StateOff
 * leads to a service start request, and StateOn leads to a monitor state request. When the monitor
 * reports it was created, the view model reads the device GUID and user height from Realm and
 * requests BLE connection, GPS initialization and optionally TTS initialization. The response
 * handlers set the flags that gate the start, stop and restart commands and choose the button
 * labels, and briefing messages refresh distance, speed, pace and duration. Finish and cancel
 * responses navigate away, and Destroy removes every subscription made on load.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Valvadex.Ipc;
using Valvadex.Models.Beans;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Prism.Commands;
using Prism.Navigation;
using Realms;
using Xamarin.Forms;

namespace Valvadex.Core.ViewModels
{
    /// <summary>
    /// ランニング実行ページViewModel
    /// </summary>
    public class DuringRunningPageViewModel : ViewModelBase<DuringRunningNavigationParam>, IBackgroundServiceRequester, IRunningMonitorRequester
    {

        #region フィールド

        private double _distance;
        private double _speed;

        private TimeSpan _pace;
        private TimeSpan _duration;

        private bool _isPaused;
        private bool _isStarted;
        /// <summary>
        /// Starts false, so the start, stop and restart commands stay disabled until the first BLE
        /// connect response arrives.
        /// </summary>
        private bool _isBleConnectingFinished;
        private bool _isBleConnected;

        /// <summary>
        /// Starts true, so before any GPS request is sent, IsInitilizingFinished depends only on
        /// the BLE flag.
        /// </summary>
        private bool _isGpsInitializingFinished = true;
        private bool _isGpsInitialized;

        private bool _isOutdoorRun;

        private bool _isVoiceFeedbackEnabled;

        private bool _isCreated;

        private bool _isConnectionLost;
        /// <summary>
        /// Starts true because no restart request is outstanding; it is false only between a
        /// restart request and the next Started response.
        /// </summary>
        private bool _isRestartingFinished = true;

        #endregion

        #region プロパティ


        public double Distance
        {
            get { return _distance;}
            set { SetProperty(ref _distance, value); }
        }

        public double Speed
        {
            get { return _speed;}
            set { SetProperty(ref _speed, value); }
        }

        public TimeSpan Pace
        {
            get { return _pace;}
            set { SetProperty(ref _pace, value); }
        }

        public TimeSpan Duration
        {
            get { return _duration;}
            set { SetProperty(ref _duration, value); }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set { SetProperty(ref _isPaused, value); }
        }

        public bool IsStarted
        {
            get { return _isStarted; }
            // Every assignment, true or false, also clears IsPaused, so any handler that needs a
            // paused state must set IsPaused after IsStarted.
            set
            {
                IsPaused = false;
                SetProperty(ref _isStarted, value);
            }
        }

        public DelegateCommand StartActionCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        public DelegateCommand PauseCommand { get; private set; }
        public DelegateCommand ResumeCommand { get; private set; }
        public DelegateCommand StopCommand { get; private set; }

        public DelegateCommand RestartActionCommand { get; private set; }

        /// <summary>
        /// An indoor run needs only a BLE connection, while an outdoor run also needs GPS. For
        /// example, outdoor with BLE connected but GPS failed gives false.
        /// </summary>
        public bool IsStartable => (!IsOutdoorRun || IsGpsInitialized) && IsBleConnected;

        /// <summary>
        /// Chooses Connecting while a BLE or GPS request is outstanding, Retry when both have
        /// answered but one failed, and Start otherwise.
        /// </summary>
        public string StartActionButtonLabel
        {
            get
            {
                if (!IsInitilizingFinished)
                {
                    return AppResources.LabelDuringRunningPageActionConnecting;
                }

                if (!IsStartable)
                {
                    return AppResources.LabelDuringRunningPageActionRetry;
                }

                return AppResources.LabelDuringRunningPageActionStart;
            }
        }

        public bool IsInitilizingFinished => IsBleConnectingFinished && IsGpsInitializingFinished;

        public bool IsBleConnectingFinished
        {
            get { return _isBleConnectingFinished; }
            // Besides its own change, raises every computed property that reads this flag. The
            // IsInitilizingFinished notification is what lets StartActionCommand, which observes
            // it, re-evaluate whether it can execute.
            set
            {
                SetProperty(ref _isBleConnectingFinished, value);
                RaisePropertyChanged(nameof(IsInitilizingFinished));
                RaisePropertyChanged(nameof(StartActionButtonLabel));
                RaisePropertyChanged(nameof(IsRestartable));
            }
        }

        public bool IsBleConnected
        {
            get { return _isBleConnected; }
            set
            {
                SetProperty(ref _isBleConnected, value);
                RaisePropertyChanged(nameof(IsStartable));
                RaisePropertyChanged(nameof(StartActionButtonLabel));
                RaisePropertyChanged(nameof(IsRestartable));
                RaisePropertyChanged(nameof(RestartActionButtonLabel));
            }
        }

        public bool IsGpsInitializingFinished
        {
            get { return _isGpsInitializingFinished; }
            // IsRestartable is not raised here because it does not read GPS state.
            set
            {
                SetProperty(ref _isGpsInitializingFinished, value);
                RaisePropertyChanged(nameof(IsInitilizingFinished));
                RaisePropertyChanged(nameof(StartActionButtonLabel));
            }
        }

        public bool IsGpsInitialized
        {
            get { return _isGpsInitialized; }
            set
            {
                SetProperty(ref _isGpsInitialized, value);
                RaisePropertyChanged(nameof(IsStartable));
                RaisePropertyChanged(nameof(StartActionButtonLabel));
            }
        }

        public bool IsOutdoorRun
        {
            get { return _isOutdoorRun; }
            set
            {
                SetProperty(ref _isOutdoorRun, value);
                RaisePropertyChanged(nameof(IsStartable));
            }
        }

        public bool IsVoiceFeedbackEnabled
        {
            get { return _isVoiceFeedbackEnabled; }
            set
            {
                SetProperty(ref _isVoiceFeedbackEnabled, value);
            }
        }

        public bool IsCreated
        {
            get { return _isCreated; }
            set
            {
                SetProperty(ref _isCreated, value);
            }
        }

        public bool IsConnectionLost
        {
            get { return _isConnectionLost; }
            set
            {
                SetProperty(ref _isConnectionLost, value);
                RaisePropertyChanged(nameof(IsRestartable));
            }
        }

        public bool IsRestartingFinished
        {
            get { return _isRestartingFinished; }
            set
            {
                SetProperty(ref _isRestartingFinished, value);
                RaisePropertyChanged(nameof(IsRestartable));
            }
        }

        /// <summary>
        /// Shows Reconnect while BLE is down, because RestartAction then reconnects instead of
        /// restarting.
        /// </summary>
        public string RestartActionButtonLabel
        {
            get
            {
                if (!IsBleConnected)
                {
                    return AppResources.LabelDuringRunningPageActionReconnect;
                }

                return AppResources.LabelDuringRunningPageActionRestart;
            }
        }

        /// <summary>
        /// True only after the connection was lost during a run, and only while no BLE connect
        /// request or restart request is awaiting an answer.
        /// </summary>
        public bool IsRestartable => IsBleConnectingFinished && IsRestartingFinished && IsConnectionLost;

        #endregion

        #region コマンド


        /// <summary>
        /// When the run is startable, asks the monitor to start. Otherwise it retries whichever of
        /// BLE connection and GPS initialization has not succeeded, and both may be re-requested in
        /// a single tap.
        /// </summary>
        private void StartAction()
        {
            if (IsStartable)
            {
                RequestRunningMonitorStart();
            }
            else
            {
                if (!IsBleConnected)
                {
                    // Clearing this first disables the start command and shows the Connecting
                    // label until OnResponseRunningMonitorBleConnected sets it back to true.
                    IsBleConnectingFinished = false;
                    // The constructor values are all overwritten below. Height falls back to 1.7
                    // only when the stored user height is null.
                    var setting = new BleConnectSetting(Guid.Empty, 1.7f, 80, false);
                    using (var realm = Realm.GetInstance())
                    {
                        // Requires a Preference row whose DeviceGuid parses as a GUID and at least
                        // one User row. The first row of each is used.
                        var deviceGuid = Guid.Parse(realm.All<Preference>().FirstOrDefault().DeviceGuid);
                        var user = realm.All<User>().FirstOrDefault();
                        setting.DeviceGuid = deviceGuid;
                        setting.Height = user.Height ?? 1.7f;
                        setting.StepCountOffset = 80;
                        setting.AutoStart = false;
                    }
                    RequestRunningMonitorBleConnect(setting);
                }

                // Also runs for indoor runs if GPS initialization reported failure. IsOutdoorRun
                // is passed so the monitor knows which mode to initialize.
                if (!IsGpsInitialized)
                {
                    IsGpsInitializingFinished = false;
                    RequestRunningMonitorGpsInitialize(IsOutdoorRun);
                }
            }
        }

        private void Pause() => RequestRunningMonitorPause();

        private void Resume() => RequestRunningMonitorResume();

        private void Stop() => RequestRunningMonitorFinish();

        private void Cancel() => RequestRunningMonitorCancel();

        /// <summary>
        /// When BLE is down, this only reconnects, using the same settings as the initial connect,
        /// and the user taps again to restart. When BLE is connected, it sends the restart request.
        /// </summary>
        private async void RestartAction()
        {
            if (!IsBleConnected)
            {
                IsBleConnectingFinished = false;
                var setting = new BleConnectSetting(Guid.Empty, 1.7f, 80, false);
                using (var realm = Realm.GetInstance())
                {
                    var deviceGuid = Guid.Parse(realm.All<Preference>().FirstOrDefault().DeviceGuid);
                    var user = realm.All<User>().FirstOrDefault();
                    setting.DeviceGuid = deviceGuid;
                    setting.Height = user.Height ?? 1.7f;
                    setting.StepCountOffset = 80;
                    setting.AutoStart = false;
                }
                RequestRunningMonitorBleConnect(setting);
            }
            else
            {
                // Makes IsRestartable false until OnResponseRunningMonitorStarted sets this back
                // to true.
                IsRestartingFinished = false;
                RequestRunningMonitorRestart();
            }
        }

        #endregion


        #region コンストラクタ


        /// <summary>
        /// Pause, Resume and Cancel can always execute. Stop and Restart are disabled while a BLE
        /// connect request is outstanding, and Start is disabled while either the BLE or the GPS
        /// request is outstanding.
        /// </summary>
        public DuringRunningPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            PauseCommand = new DelegateCommand(Pause);
            ResumeCommand = new DelegateCommand(Resume);
            StopCommand = new DelegateCommand(Stop).ObservesCanExecute(() => IsBleConnectingFinished);
            StartActionCommand = new DelegateCommand(StartAction).ObservesCanExecute(() => IsInitilizingFinished);
            RestartActionCommand = new DelegateCommand(RestartAction).ObservesCanExecute(() => IsBleConnectingFinished);
            CancelCommand = new DelegateCommand(Cancel);
        }


        #endregion


        #region 継承メソッド


        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            // Subscriptions are made before the state request is sent so that the reply, and the
            // chain of messages it starts, cannot be missed.
            RegisterBackgroundServiceResponseListener();
            RegisterRunningMonitorResponseListener();
            // The body is marshalled back onto the UI thread, so the returned task completes once
            // that work is queued, not when the flags are set or the request is sent.
            return Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                   // With no navigation parameter, the run is treated as indoor with voice
                   // feedback off.
                   IsOutdoorRun = NavigationParam?.IsOutdoor ?? false;
                   IsVoiceFeedbackEnabled = NavigationParam?.IsVoiceFeedbackEnabled ?? false;
                   RequestBackgroundServiceState();
                });
               
            });
        }

        #endregion


        #region 公開メソッド

        /// <summary>
        /// Must undo both Register calls from LoadDataAsync so that a destroyed page no longer
        /// reacts to service or monitor messages.
        /// </summary>
        public override void Destroy()
        {
            UnRegisterBackgroundServiceResponseListener();
            UnRegisterRunningMonitorResponseListener();
        }

        public void RegisterBackgroundServiceResponseListener()
        {
            // Message names must match those the responder sends. MessagingCenter matches on
            // sender type, argument type and message name together.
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
        /// Each subscription here has a matching Unsubscribe call with the same generic arguments
        /// and name; a mismatch would leave the handler subscribed.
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
        #endregion


        #region IBackgroundServiceResponser実装


        /// <summary>
        /// First step of the startup handshake. A running service is asked for the monitor state,
        /// and a stopped service is asked to start. Any other enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void OnResponseBackgroundServiceState(IBackgroundServiceResponser backgroundServiceResponser, BackgroundServiceConsts.State state)
        {
            switch (state)
            {
                case BackgroundServiceConsts.State.StateOn:
                    RequestRunningMonitorState();
                    break;

                case BackgroundServiceConsts.State.StateOff:
                    RequestBackgroundServiceStart();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        public void OnResponseBackgroundServiceStarted(IBackgroundServiceResponser backgroundServiceResponser)
        {
            // Through the IsStarted setter, this also clears IsPaused.
            IsStarted = false;
        }

        public void OnResponseBackgroundServiceFinished(IBackgroundServiceResponser backgroundServiceResponser)
        {
        }

        public void RequestBackgroundServiceState()
        {
            // Answered through the StatedBackgroundService message, which is handled by
            // OnResponseBackgroundServiceState.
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

        #region IRunningMonitorResponser実装

        /// <summary>
        /// Runs the three setup requests back to back, clearing each finished flag before its
        /// request so the commands stay disabled until both BLE and GPS have answered. The TTS
        /// result does not affect any flag, so starting never waits on it.
        /// </summary>
        public void OnResponseRunningMonitorCreated(IRunningMonitorResponser responser)
        {
            IsCreated = true;
            var setting = new BleConnectSetting(Guid.Empty, 1.7f, 80, false);
            using (var realm = Realm.GetInstance())
            {
                // Same precondition as in StartAction: a parseable device GUID in the first
                // Preference row and an existing User row.
                var deviceGuid = Guid.Parse(realm.All<Preference>().FirstOrDefault().DeviceGuid);
                var user = realm.All<User>().FirstOrDefault();
                setting.DeviceGuid = deviceGuid;
                setting.Height = user.Height ?? 1.7f;
                setting.StepCountOffset = 80;
                setting.AutoStart = false;
            }
            IsBleConnectingFinished = false;
            RequestRunningMonitorBleConnect(setting);
            IsGpsInitializingFinished = false;
            RequestRunningMonitorGpsInitialize(IsOutdoorRun);
            if (IsVoiceFeedbackEnabled)
            {
                RequestRunningMonitorTtsInitialize();
            }
        }

        public void OnResponseRunningMonitorBleConnected(IRunningMonitorResponser responser, CommandResult commandResult)
        {
            // Any result other than Success counts as a failed connection.
            if (commandResult == CommandResult.Success)
            {
                IsBleConnected = true;
            }
            else
            {
                IsBleConnected = false;
            }

            // Set after IsBleConnected, so when the commands re-enable, IsStartable and both
            // labels already reflect the connection result.
            IsBleConnectingFinished = true;
        }

        public void OnResponseRunningMonitorGpsInitialized(IRunningMonitorResponser responser, CommandResult commandResult)
        {
            IsGpsInitializingFinished = true;
            // Any result other than Success counts as failed initialization. The label settles on
            // Start or Retry once this second setter has run.
            if (commandResult == CommandResult.Success)
            {
                IsGpsInitialized = true;
            }
            else
            {
                IsGpsInitialized = false;
            }
        }

        public void OnResponseRunningMonitorTtsInitialized(IRunningMonitorResponser responser, CommandResult commandResult)
        {
        }

        public async void OnResponseRunningMonitorCancelled(IRunningMonitorResponser responser, CommandResult commandResult)
        {
            // A failed cancel leaves the page as it is.
            if (commandResult == CommandResult.Success)
            {
                await GoBackAsync();
            }
        }

        /// <summary>
        /// Used for both the initial start and a restart. Both outcomes set IsRestartingFinished
        /// back to true so a restart can be tried again. Only success clears IsConnectionLost,
        /// which turns IsRestartable off.
        /// </summary>
        public void OnResponseRunningMonitorStarted(IRunningMonitorResponser responser, CommandResult commandResult)
        {
            if (commandResult == CommandResult.Success)
            {
                IsConnectionLost = false;
                IsStarted = true;
                IsRestartingFinished = true;
            }
            else
            {
                IsStarted = false;
                IsRestartingFinished = true;
            }
        }

        public void OnResponseRunningMonitorPaused(IRunningMonitorResponser responser, CommandResult commandResult)
        {
            if (commandResult == CommandResult.Success)
            {
                IsPaused = true;
            }
        }

        public void OnResponseRunningMonitorResumed(IRunningMonitorResponser responser, CommandResult commandResult)
        {
            if (commandResult == CommandResult.Success)
            {
                IsPaused = false;
            }
        }

        /// <summary>
        /// A non-negative value is the index of a temporary record that is passed to the
        /// after-running page through absolute navigation from the root. For example, 0 opens the
        /// after-running page, while -1 means there is no record and the page simply goes back.
        /// </summary>
        public void OnResponseRunningMonitorFinished(IRunningMonitorResponser responser, long tempRunningRecordIndex)
        {
            if (tempRunningRecordIndex >= 0)
            {
               Device.BeginInvokeOnMainThread(async () =>
               {
                   await NavigateAsyncAbsolute(new AfterRunningNavigationParam
                   {
                       TempRunningRecordIndex = tempRunningRecordIndex
                   }, "root", "AfterRunningPage");
               });
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () => 
                {
                    await GoBackAsync();
                });
            }
        }

        /// <summary>
        /// Running and Paused both count as started and Stopped clears it. Any other state leaves
        /// IsStarted unchanged.
        /// </summary>
        public void OnResponseRunningMonitorStated(IRunningMonitorResponser responser, MonitorState state)
        {
            if (state == MonitorState.Running || state == MonitorState.Paused)
            {
                IsStarted = true;
            }
            else if (state == MonitorState.Stopped)
            {
                IsStarted = false;
            }

            // This check must come after the IsStarted assignment, because the IsStarted setter
            // clears IsPaused.
            if (state == MonitorState.Paused)
            {
                IsPaused = true;
            }

        }

        public void OnResponseRunningMonitorBriefed(IRunningMonitorResponser responser, Briefing breifing)
        {
            // A null briefing is ignored. A null CurrentSpeed yields speed 0 and a zero pace, and
            // a null TotalDistance yields distance 0.
            if (breifing != null)
            {
                Speed = breifing.CurrentSpeed?.ToKph() ?? 0;
                Pace = breifing.CurrentSpeed?.ToPaceKm() ?? TimeSpan.Zero;
                Distance = breifing.TotalDistance?.ToKiloMeter() ?? 0;
                Duration = breifing.RecordingTime;
                // When the kph conversion produces NaN, Speed is overwritten with 0 after the
                // first assignment.
                if (double.IsNaN(Speed))
                {
                    Speed = 0;
                }
            }
        }

        /// <summary>
        /// Both branches mark BLE as disconnected. During a run, the loss also enables restarting,
        /// with the Reconnect label. Before a run, the start button falls back to Retry once
        /// initialization has finished.
        /// </summary>
        public void OnResponseRunningMonitorConnectionLost(IRunningMonitorResponser responser)
        {
            if (IsStarted)
            {
                // For example, with IsStarted true and no BLE request outstanding, these three
                // setters make IsRestartable true.
                IsBleConnected = false;
                IsConnectionLost = true;
                IsRestartingFinished = true;
            }
            else
            {
                IsBleConnected = false;
            }
        }

        public void OnResponseRunningMonitorGpsDiabled(IRunningMonitorResponser responser)
        {
        }

        public void OnResponseRunningMonitorGpsEnabled(IRunningMonitorResponser responer)
        {
        }

        /// <summary>
        /// Request methods are fire-and-forget. Each reply arrives later as a separate message
        /// handled by the subscriptions made in RegisterRunningMonitorResponseListener.
        /// </summary>
        public void RequestRunningMonitorBleConnect(BleConnectSetting setting)
        {
            MessagingCenter.Send<IRunningMonitorRequester, BleConnectSetting>(this, "BleConnectRunningMonitor", setting);
        }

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

        /// <summary>
        /// Its reply arrives as StartedRunningMonitor, which sets IsStarted on success.
        /// </summary>
        public void RequestRunningMonitorStart()
        {
            MessagingCenter.Send<IRunningMonitorRequester>(this, "StartRunningMonitor");
        }

        public void RequestRunningMonitorRestart()
        {
            // IsRestartingFinished is set back to true only in OnResponseRunningMonitorStarted.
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
            // The reply carries the temporary record index that OnResponseRunningMonitorFinished
            // uses to choose where to navigate.
            MessagingCenter.Send<IRunningMonitorRequester>(this, "FinishRunningMonitor");
        }

        public void RequestRunningMonitorState()
        {
            // The reply, StatedRunningMonitor, restores IsStarted and IsPaused when the page opens
            // on a run that is already in progress.
            MessagingCenter.Send<IRunningMonitorRequester>(this, "StateRunningMonitor");
        }

        public void RequestRunningMonitorBrief()
        {
            MessagingCenter.Send<IRunningMonitorRequester>(this, "BriefRunningMonitor");
        }

        #endregion
    }
}
