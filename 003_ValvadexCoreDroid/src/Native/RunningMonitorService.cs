/*
 * Runs a run-tracking session as an Android foreground service driven by MessagingCenter: requests
 * arrive in OnRequest handlers, and outcomes go back as IRunningMonitorResponser messages. A
 * session sends BLE connect, GPS and TTS initialize, then start; the device's start event makes
 * State Running. BLE metric events then build snapshots, add distance and steps, and feed the
 * record writer, time stamper and spoken alerts. A 500 ms heartbeat publishes briefings and
 * refreshes the notification, and drops the device after 10 seconds without metrics. Finish or
 * cancel tears the session down and stops the service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Valvadex.Core.Droid.Services;
using Valvadex.Core.Ipc;
using Valvadex.Core.Ipc.Beans;
using Valvadex.Core.Models.Message.Battery.Types;
using Valvadex.Core.Models.Message.Behavior.Types;
using Valvadex.Core.Properties;
using Valvadex.Core.Services.Alert;
using Valvadex.Core.Services.Ble;
using Valvadex.Core.Services.Ble.Enum;
using Valvadex.Core.Services.Ble.Impl;
using Valvadex.Core.Services.Impl;
using Valvadex.Core.Services.Tts;
using Valvadex.Core.Support;
using Valvadex.Core.Support.Math;
using nexus.protocols.ble;
using Xamarin.Forms;

namespace Valvadex.Core.Droid.Native
{
    /// <summary>
    /// Subclasses supply TypeOfMainActivity, the activity opened from the notification; all session
    /// handling lives in this class.
    /// </summary>
    public abstract class RunningMonitorService : Service, IRunningMonitorResponser
    {
        /// <summary>
        /// Static, so it is shared by every instance: set to Ready when a start command is handled
        /// and back to Terminated in OnDestroy.
        /// </summary>
        public static BackgroundServiceConsts.State BackgroundState { get; private set; } =
            BackgroundServiceConsts.State.Terminated;

        public abstract Type TypeOfMainActivity { get; }
        /// <summary>
        /// Both StartForeground calls use this id, so heartbeat updates replace the single
        /// notification.
        /// </summary>
        private const int NotificationId = 1;
        /// <summary>
        /// State codes carried by device metrics; ValidateRunningRecord's switch uses the same
        /// values 0, 1 and 2 as its cases.
        /// </summary>
        private const int MetricStateIdle = 0;
        private const int MetricStateWalk = 1;
        private const int MetricStateRun = 2;
        /// <summary>
        /// Created on the thread that constructs the service; RunOnMainThread and the Post calls
        /// queue work onto that thread's looper.
        /// </summary>
        private readonly Handler _mainThreadHandler = new Handler();
        public MonitorState State { get; protected set; }

        private BleDeviceConnection _deviceConnection;
        private MultilineTimeStamper _timeStamper;
        private BaseLocationMonitor _locationMonitor;
        private TempRecordWriter _recordWriter;
        private StoppableTimer _valueUpdater;
        private AlertManager _alertManager;
        private Core.Droid.Services.TextToSpeech _tts;
        private IBluetoothLowEnergyAdapter _bleAdapter;

        /// <summary>
        /// Last metric snapshot, swapped atomically by the metric task and read by Heartbeat and
        /// briefings; null before the first metric and after each pause.
        /// </summary>
        private RunningSnapShot _lastSnapShot;

        /// <summary>
        /// Running sum and count of the finite head angles seen in run state, used to report each
        /// head angle relative to their mean.
        /// </summary>
        private float _headAngleSum;
        private int _headAngleCount;

        /// <summary>
        /// Previous GPS fix, swapped in OnGeoPointEvent so that distance is measured between
        /// consecutive fixes.
        /// </summary>
        private GeoPoint _lastRealGeoPoint;

        private void RunOnMainThread(Action action)
        {
            _mainThreadHandler.Post(action);
        }

        /// <summary>
        /// Subscribes to requests first; the BLE adapter is taken from MainApplication and stays
        /// null when the application is of another type.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            RegisterRunningMonitorRequestListener();

            if (Application is MainApplication mainApplication)
            {
                _bleAdapter = mainApplication.BleAdapter;
            }
            
            _timeStamper = new MultilineTimeStamper();
        }

        /// <summary>
        /// Goes foreground with an initializing notification, marks the static state Ready, and
        /// tells the application and requesters that the monitor exists.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            var notification =
                BuildNotification(AppResources.NotificationStateInitializing);
            StartForeground(NotificationId, notification);

            if (Application is MainApplication mainApplication)
            {
                BackgroundState = BackgroundServiceConsts.State.Ready;
                mainApplication.ResponseBackgroundServiceStarted();
            }

            ResponseRunningMonitorCreated();
            return base.OnStartCommand(intent, flags, startId);
        }

        /// <summary>
        /// Disposes any device connection and unsubscribes every request, so a destroyed service no
        /// longer reacts to messages.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            Interlocked.Exchange(ref _deviceConnection, null)?.Dispose();
            UnRegisterRunningMonitorRequestListener();
            
            if (Application is MainApplication mainApplication)
            {
                BackgroundState = BackgroundServiceConsts.State.Terminated;
                mainApplication.ResponseBackgroundServiceFinished();
            }
        }

        /// <summary>
        /// Returns null, so clients cannot bind; all communication goes through MessagingCenter.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        /// <summary>
        /// Runs every 500 ms while the timer is active and only acts while Running. While there is
        /// no snapshot, or the last snapshot's TotalTime is less than 10 seconds behind the
        /// stamper's, it sends a briefing and refreshes the notification with the record time as
        /// mm:ss. Once metrics have been silent for 10 seconds it disconnects the device and stops
        /// the timer, ignoring any error.
        /// </summary>
        private void Heartbeat()
        {
            if (State == MonitorState.Running)
            {
                if (_lastSnapShot is null || (_timeStamper.GetTotalTime() - _lastSnapShot.TotalTime).TotalSeconds < 10)
                {
                    OnRequestRunningMonitorBrief(null);
                    StartForeground(NotificationId, BuildNotification(_timeStamper.GetRecordTime().ToString("mm\\:ss")));
                }
                else
                {
                    try
                    {
                        _deviceConnection?.Disconnect();
                        _valueUpdater.Stop();
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            }
        }

        /// <summary>
        /// The notification's tap opens TypeOfMainActivity through a launcher MAIN intent;
        /// UpdateCurrent refreshes an existing pending intent with request code 0.
        /// </summary>
        private Notification BuildNotification(string message)
        {
            var notificationBuilder = new Notification.Builder(this);
            notificationBuilder.SetContentTitle(Resources.GetString(Resource.String.app_name));
            notificationBuilder.SetContentText(message);
            notificationBuilder.SetSmallIcon(Resource.Drawable.icon);

            var intent = new Intent(this, TypeOfMainActivity);
            intent.AddCategory("android.intent.category.LAUNCHER");
            intent.SetAction("android.intent.action.MAIN");
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.UpdateCurrent);
            notificationBuilder.SetContentIntent(pendingIntent);

            return notificationBuilder.Build();
        }

        /// <summary>
        /// Each message name is the nameof of an IRunningMonitorRequester member, so sender and
        /// subscriber must agree on both the name and the argument type; BLE connect carries a
        /// BleConnectSetting and GPS initialize carries the outdoor bool.
        /// </summary>
        public void RegisterRunningMonitorRequestListener()
        {
            MessagingCenter.Subscribe<IRunningMonitorRequester, BleConnectSetting>(this,
                nameof(IRunningMonitorRequester.BleConnectRunningMonitor),
                OnRequestRunningMonitorBleConnect);
            MessagingCenter.Subscribe<IRunningMonitorRequester, bool>(this,
                nameof(IRunningMonitorRequester.GpsInitializeRunningMonitor),
                OnRequestRunningMonitorGpsInitialize);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.TtsInitializeRunningMonitor),
                OnRequestRunningMonitorTtsInitialize);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, nameof(IRunningMonitorRequester.CancelRunningMonitor),
                OnRequestRunningMonitorCancel);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, nameof(IRunningMonitorRequester.StartRunningMonitor),
                OnRequestRunningMonitorStart);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.RestartRunningMonitor),
                OnRequestRunningMonitorRestart);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, nameof(IRunningMonitorRequester.PauseRunningMonitor),
                OnRequestRunningMonitorPause);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, nameof(IRunningMonitorRequester.ResumeRunningMonitor),
                OnRequestRunningMonitorResume);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, nameof(IRunningMonitorRequester.FinishRunningMonitor),
                OnRequestRunningMonitorFinish);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, nameof(IRunningMonitorRequester.StateRunningMonitor),
                OnRequestRunningMonitorState);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, nameof(IRunningMonitorRequester.BriefRunningMonitor),
                OnRequestRunningMonitorBrief);
        }

        /// <summary>
        /// Must mirror the subscriptions above, including their argument types, for each one to be
        /// removed.
        /// </summary>
        public void UnRegisterRunningMonitorRequestListener()
        {
            MessagingCenter.Unsubscribe<IRunningMonitorRequester, BleConnectSetting>(this,
                nameof(IRunningMonitorRequester.BleConnectRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester, bool>(this,
                nameof(IRunningMonitorRequester.GpsInitializeRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.TtsInitializeRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.CancelRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.StartRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.RestartRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.PauseRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.ResumeRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.FinishRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.StateRunningMonitor));
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this,
                nameof(IRunningMonitorRequester.BriefRunningMonitor));
        }

        /// <summary>
        /// Replaces any existing connection, disposing the old one, and builds a new one that uses
        /// RunOnMainThread as its dispatcher. Handlers are attached before Connect is posted to the
        /// main thread, so the new connection's events reach this service; the answer arrives later
        /// through OnBleConnectedEvent.
        /// </summary>
        public void OnRequestRunningMonitorBleConnect(IRunningMonitorRequester requester, BleConnectSetting setting)
        {
            var deviceGuid = setting.DeviceGuid;
            var totalWeight = setting.Height;
            var stepCountOffset = setting.StepCountOffset;
            
            Interlocked.Exchange(ref _deviceConnection,
                    new BleDeviceConnection(_bleAdapter, deviceGuid, stepCountOffset, totalWeight, RunOnMainThread))
                ?.Dispose();

            // Local copy, so the handler wiring and the posted lambda act on this connection even
            // if the field is swapped again.
            var newConnection = _deviceConnection;

            newConnection.StartEvent += OnBleStartEvent;
            newConnection.ConnectedEvent += OnBleConnectedEvent;
            newConnection.BatteryEvent += OnBleBatteryEvent;
            newConnection.MetricEvent += OnBleMetricEvent;
            newConnection.DisconnectedEvent += OnBleDisconnectedEvent;

            _mainThreadHandler.Post(() => { newConnection.Connect(false); });
        }

        /// <summary>
        /// Replaces the location monitor, wires its events and initializes it; the result comes
        /// back through OnLocationMonitorInitialized. The monitor shares _timeStamper, which
        /// OnCreate creates.
        /// </summary>
        public void OnRequestRunningMonitorGpsInitialize(IRunningMonitorRequester requester, bool isOutdoor)
        {
            Interlocked.Exchange(ref _locationMonitor, new Core.Droid.Services.LocationMonitor(_timeStamper))?.Dispose();
            _locationMonitor.InitializeEvent += OnLocationMonitorInitialized;
            _locationMonitor.GeoPointEvent += OnGeoPointEvent;
            _locationMonitor.Initialize(isOutdoor);
        }

        /// <summary>
        /// Replaces the alert manager and the speech engine, disposing older ones, then wires them
        /// both ways: alerts become speech, and the speaking state sets IsSpeaking on the alert
        /// manager. Errors from the state handler are ignored.
        /// </summary>
        public void OnRequestRunningMonitorTtsInitialize(IRunningMonitorRequester requester)
        {
            Interlocked.Exchange(ref _alertManager, new AlertManager())?.Dispose();
            Interlocked.Exchange(ref _tts, new Core.Droid.Services.TextToSpeech())?.Dispose();

            _alertManager.TtsEvent += (sender, bean) =>
            {
                // Reads the field when the event fires, so nothing is pushed once Finish has
                // cleared _tts.
                _tts?.PushTts(bean);
            };

            _tts.SpeakingStateEvent += (sender, state) =>
            {
                try
                {
                    if (state == SpeakingState.Idle)
                    {
                        _alertManager.IsSpeaking = false;
                    }
                    else if (state == SpeakingState.Busy)
                    {
                        _alertManager.IsSpeaking = true;
                    }
                }
                catch (Exception)
                {
                    //ignored
                }
            };
            
            ResponseRunningMonitorTtsInitialized(CommandResult.Success);
        }

        /// <summary>
        /// Drops the device link and the location monitor without writing any record, reports
        /// Success or Fail, and stops the service in every case through finally. The connection is
        /// disposed on the main thread via Post.
        /// </summary>
        public void OnRequestRunningMonitorCancel(IRunningMonitorRequester requester)
        {
            try
            {
                var connection = Interlocked.Exchange(ref _deviceConnection, null);

                _mainThreadHandler.Post(() => { connection?.Dispose(); });
                
                Interlocked.Exchange(ref _locationMonitor, null)?.Dispose();

                ResponseRunningMonitorCancelled(CommandResult.Success);
            }
            catch (Exception)
            {
                ResponseRunningMonitorCancelled(CommandResult.Fail);
            }
            finally
            {
                StopSelf();
            }
        }

        /// <summary>
        /// GPS initialize and BLE connect must come first, since _locationMonitor and
        /// _deviceConnection are used here without null checks. Starts timing, a new record writer,
        /// location recording and a new 500 ms heartbeat. State is not set here: a Ready device
        /// gets the start message and OnBleStartEvent later switches to Running and answers,
        /// otherwise Pending is answered at once.
        /// </summary>
        public void OnRequestRunningMonitorStart(IRunningMonitorRequester requester)
        {
            _timeStamper.SetStartTime();
            Interlocked.Exchange(ref _recordWriter, new TempRecordWriter(_timeStamper));
            _recordWriter.WriteStartPoint(_locationMonitor.IsOutdoor);
            _locationMonitor.StartRecord();

            Interlocked.Exchange(ref _valueUpdater,
                    new StoppableTimer(TimeSpan.FromMilliseconds(500), Heartbeat, true))
                ?.Dispose();
            _valueUpdater.Start();

            var connection = _deviceConnection;
            if (connection.State != BleConnectionState.Ready)
            {
                _mainThreadHandler.Post(() => { ResponseRunningMonitorStarted(CommandResult.Pending); });
            }
            else
            {
                connection.SendStartMessage();
            }
        }

        /// <summary>
        /// Resends the start message only from Paused or Finished with a Ready device; the reply
        /// again comes from OnBleStartEvent.
        /// </summary>
        public void OnRequestRunningMonitorRestart(IRunningMonitorRequester requester)
        {
            if (State is MonitorState.Paused or MonitorState.Finished)
            {
                if (_deviceConnection?.State == BleConnectionState.Ready)
                {
                    _deviceConnection?.SendStartMessage();
                }
            }
        }

        /// <summary>
        /// Only a Running or Paused session is finished; otherwise -1 is sent as the record index
        /// and the service stops. State becomes Finishing first so that a late disconnect event is
        /// ignored.
        /// </summary>
        public void OnRequestRunningMonitorFinish(IRunningMonitorRequester requester)
        {
            if (State is not (MonitorState.Running or MonitorState.Paused) || State is MonitorState.Finishing)
            {
                ResponseRunningMonitorFinished(-1);
                StopSelf();
                return;
            }

            State = MonitorState.Finishing;

            var connection = Interlocked.Exchange(ref _deviceConnection, null);
            if (connection is not null)
            {
                if (connection.State == BleConnectionState.Ready)
                {
                    // The disconnect handler is detached before disconnecting, so this deliberate
                    // disconnect does not run the pause and connection-lost path.
                    connection.DisconnectedEvent -= OnBleDisconnectedEvent;
                    connection?.Disconnect();
                }
            }

            // Read before the writer is taken out of its field below; this is the index sent in
            // the finished response.
            var recordIndex = _recordWriter.GetRecordIndex();

            Interlocked.Exchange(ref _alertManager, null)?.Dispose();
            Interlocked.Exchange(ref _tts, null)?.Dispose();
            // WriteRecord runs on the writer just taken out of the field.
            Interlocked.Exchange(ref _recordWriter, null)?.WriteRecord();
            Interlocked.Exchange(ref _timeStamper, null);
            Interlocked.Exchange(ref _locationMonitor, null)?.Dispose();
            Interlocked.Exchange(ref _valueUpdater, null)?.Dispose();

            ResponseRunningMonitorFinished(recordIndex);
            StopSelf();
        }

        /// <summary>
        /// A pause request outside Running answers Pending and changes nothing.
        /// </summary>
        public void OnRequestRunningMonitorPause(IRunningMonitorRequester requester)
        {
            if (State != MonitorState.Running)
            {
                ResponseRunningMonitorPaused(CommandResult.Pending);
            }
            else
            {
                Pause();
            }
        }

        /// <summary>
        /// Also used by OnBleDisconnectedEvent. Clearing _lastSnapShot makes the next metric add
        /// its full step count and use the 6.4 distance factor, and keeps Heartbeat from judging
        /// silence against a snapshot taken before the pause.
        /// </summary>
        private void Pause()
        {
            State = MonitorState.Paused;
            _alertManager?.Reset();
            _timeStamper?.Pause();
            _recordWriter?.WritePause();
            _locationMonitor?.Pause();
            _valueUpdater?.Stop();
            _lastSnapShot = null;
            ResponseRunningMonitorPaused(CommandResult.Success);
        }

        public void OnRequestRunningMonitorResume(IRunningMonitorRequester requester)
        {
            if (State != MonitorState.Paused)
            {
                ResponseRunningMonitorResumed(CommandResult.Pending);
            }
            else
            {
                Resume();
            }
        }

        /// <summary>
        /// OnBleStartEvent calls this too, so every device start, including the first, goes through
        /// these Resume calls and restarts the heartbeat.
        /// </summary>
        private void Resume()
        {
            State = MonitorState.Running;
            _timeStamper?.Resume();
            _recordWriter?.WriteResume();
            _locationMonitor?.Resume();
            _valueUpdater?.Start();
            ResponseRunningMonitorResumed(CommandResult.Success);
        }

        public void OnRequestRunningMonitorState(IRunningMonitorRequester requester)
        {
            ResponseRunningMonitorStated(State);
        }

        /// <summary>
        /// Sends null unless Running or Paused; otherwise a Briefing built from the stamper's four
        /// times, the writer's total distance and the last snapshot's speed, or 0 when there is no
        /// snapshot.
        /// </summary>
        public void OnRequestRunningMonitorBrief(IRunningMonitorRequester requester)
        {
            if (State is not (MonitorState.Running or MonitorState.Paused))
            {
                ResponseRunningMonitorBriefed(null);
                return;
            }

            var briefing = new Briefing()
            {
                TotalDuration = _timeStamper.GetTotalTime(),
                TotalActivityTime = _timeStamper.GetActiveTime(),
                TotalRunningTime = _timeStamper.GetRunningTime(),
                RecordingTime = _timeStamper.GetRecordTime(),
                TotalDistance = new Distance(_recordWriter.GetTotalDistance()),
                CurrentSpeed = _lastSnapShot?.Speed ?? new Speed(0),
            };

            ResponseRunningMonitorBriefed(briefing);
        }

        /// <summary>
        /// Each Response method sends under the nameof of the matching IRunningMonitorResponser
        /// member, which is the key that listeners subscribe to.
        /// </summary>
        public void ResponseRunningMonitorCreated()
        {
            MessagingCenter.Send<IRunningMonitorResponser>(this,
                nameof(IRunningMonitorResponser.CreatedRunningMonitor));
        }

        public void ResponseRunningMonitorBleConnected(CommandResult commandResult)
        {
            MessagingCenter.Send<IRunningMonitorResponser, CommandResult>(this,
                nameof(IRunningMonitorResponser.BleConnectedRunningMonitor),
                commandResult);
        }

        public void ResponseRunningMonitorGpsInitialized(CommandResult commandResult)
        {
            MessagingCenter.Send<IRunningMonitorResponser, CommandResult>(this,
                nameof(IRunningMonitorResponser.GpsInitializedRunningMonitor),
                commandResult);
        }

        public void ResponseRunningMonitorTtsInitialized(CommandResult commandResult)
        {
            MessagingCenter.Send<IRunningMonitorResponser, CommandResult>(this,
                nameof(IRunningMonitorResponser.TtsInitializedRunningMonitor),
                commandResult);
        }

        public void ResponseRunningMonitorCancelled(CommandResult commandResult)
        {
            MessagingCenter.Send<IRunningMonitorResponser, CommandResult>(this,
                nameof(IRunningMonitorResponser.CancelledRunningMonitor),
                commandResult);
        }

        public void ResponseRunningMonitorStarted(CommandResult commandResult)
        {
            MessagingCenter.Send<IRunningMonitorResponser, CommandResult>(this,
                nameof(IRunningMonitorResponser.StartedRunningMonitor),
                commandResult);
        }

        public void ResponseRunningMonitorPaused(CommandResult commandResult)
        {
            MessagingCenter.Send<IRunningMonitorResponser, CommandResult>(this,
                nameof(IRunningMonitorResponser.PausedRunningMonitor),
                commandResult);
        }

        public void ResponseRunningMonitorResumed(CommandResult commandResult)
        {
            MessagingCenter.Send<IRunningMonitorResponser, CommandResult>(this,
                nameof(IRunningMonitorResponser.ResumedRunningMonitor),
                commandResult);
        }

        /// <summary>
        /// Carries the temp record index, or -1 when Finish was refused.
        /// </summary>
        public void ResponseRunningMonitorFinished(long tempRunningRecordIndex)
        {
            MessagingCenter.Send<IRunningMonitorResponser, long>(this,
                nameof(IRunningMonitorResponser.FinishedRunningMonitor),
                tempRunningRecordIndex);
        }

        public void ResponseRunningMonitorStated(MonitorState state)
        {
            MessagingCenter.Send<IRunningMonitorResponser, MonitorState>(this,
                nameof(IRunningMonitorResponser.StatedRunningMonitor),
                state);
        }

        public void ResponseRunningMonitorBriefed(Briefing briefing)
        {
            MessagingCenter.Send<IRunningMonitorResponser, Briefing>(this,
                nameof(IRunningMonitorResponser.BriefedRunningMonitor), briefing);
        }

        public void ResponseRunningMonitorConnectionLost()
        {
            MessagingCenter.Send<IRunningMonitorResponser>(this,
                nameof(IRunningMonitorResponser.ConnectionLostRunningMonitor));
        }

        public void ResponseRunningMonitorGpsDisabled()
        {
            MessagingCenter.Send<IRunningMonitorResponser>(this,
                nameof(IRunningMonitorResponser.GpsDisabledRunningMonitor));
        }

        public void ResponseRunningMonitorGpsEnabled()
        {
            MessagingCenter.Send<IRunningMonitorResponser>(this,
                nameof(IRunningMonitorResponser.GpsEnabledRunningMonitor));
        }

        /// <summary>
        /// Reacts only to Success or Disconnect results. After 300 ms, unless the session is
        /// Finishing or Ready, it pauses, reports the lost connection and announces it by speech,
        /// ignoring speech errors.
        /// </summary>
        private async void OnBleDisconnectedEvent(object sender, DisconnectResult disconnectResult)
        {
            if (disconnectResult is DisconnectResult.Success or DisconnectResult.Disconnect)
            {
                await Task.Delay(300).ContinueWith(task =>
                {
                    if (State is MonitorState.Finishing || State is MonitorState.Ready)
                    {
                        return;
                    }
                    
                    Pause();

                    ResponseRunningMonitorConnectionLost();

                    try
                    {
                        _tts?.PushTts(new TtsDeviceDisconnectedBean());
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                });
            }
        }

        /// <summary>
        /// Processes each device metric on a thread-pool task. It adds distance when the speed is
        /// virtual, adds steps, builds a snapshot with derived running-form values, advances the
        /// stamper's state counters, writes the snapshot, and feeds or resets alerts. The snapshot
        /// is published last, so every read of _lastSnapShot in this task refers to the previous
        /// metric.
        /// </summary>
        private void OnBleMetricEvent(object sender, RunningMetric runningMetric)
        {
            Task.Run(() =>
            {
                var speed = _locationMonitor.GetCurrentSpeed(runningMetric.State, runningMetric.Cadence,
                    runningMetric.Vo);

                var weight = _recordWriter.GetWeight();
                
                if (speed.IsVirtual && !double.IsNaN(speed.ToMps()) && !double.IsInfinity(speed.ToMps()))
                {
                    // Distance is speed in m/s times 6.4 for the first metric after a start or
                    // pause and times 2 afterwards; 3 m/s gives 19.2 m, then 6 m per metric.
                    var distance = (float) (speed.ToMps() * (_lastSnapShot == null ? 6.4f : 2));

                    // The spoken check compares the totals before and after this distance, so it
                    // runs before AddDistance.
                    if (_tts != null)
                    {
                        var oldDistance = new Distance(_recordWriter.GetTotalDistance());
                        var newDistance = new Distance(oldDistance.ToMeter() + distance);
                        TryTtsBriefing(oldDistance, newDistance);
                    }
                    
                    _recordWriter.AddDistance(distance);

                    // A virtual speed also produces a location entry stamped with the current
                    // stamper times.
                    var geopoint = new GeoPoint
                    {
                        RegisteredTime = DateTimeOffset.UtcNow,
                        TotalTime = _timeStamper.GetTotalTime(),
                        ActivityTime = _timeStamper.GetActiveTime(),
                        RunningTime = _timeStamper.GetRunningTime(),
                        RecordingTime = _timeStamper.GetRecordTime(),
                        Speed = speed
                    };

                    _recordWriter.WriteLocation(geopoint);
                }

                // With no previous snapshot, or an idle one, the metric's full StepCount is added;
                // otherwise only StepCountDiff is added.
                if (_lastSnapShot is null || _lastSnapShot.State == MetricStateIdle)
                {
                    _recordWriter.AddStep(runningMetric.StepCount);
                }
                else
                {
                    _recordWriter.AddStep(runningMetric.StepCountDiff);
                }

                var totalDistance = _recordWriter.GetTotalDistance();
                var totalStepCount = _recordWriter.GetTotalStepCount();

                // Calories is total distance × weight × 0.001023; 5000 and 70 give 358.05.
                var snapshot = new RunningSnapShot
                {
                    State = runningMetric.State,
                    IsVirtual = speed.IsVirtual,
                    RegisteredTime = DateTimeOffset.UtcNow,
                    TotalTime = _timeStamper.GetTotalTime(),
                    ActivityTime = _timeStamper.GetActiveTime(),
                    RunningTime = _timeStamper.GetRunningTime(),
                    RecordingTime = _timeStamper.GetRecordTime(),
                    Speed = speed,
                    TotalDistance = totalDistance,
                    Calories = totalDistance * weight * 0.001023f,
                    StepCount = totalStepCount,
                    Cadence = runningMetric.Cadence,
                };

                // Form values are filled only in run state; other states leave them at the
                // snapshot's defaults.
                if (snapshot.State == MetricStateRun)
                {
                    if (!float.IsNaN(runningMetric.HeadAngle) && !float.IsInfinity(runningMetric.HeadAngle))
                    {
                        _headAngleSum += runningMetric.HeadAngle;
                        _headAngleCount++;
                    }

                    // The mean includes the current sample: an earlier sum of 20 over 4 samples
                    // and a current 10 give 30 / 5 = 6, so HeadAngle is stored as 4.
                    var angleBias = _headAngleCount == 0 ? 0 : _headAngleSum / _headAngleCount;

                    snapshot.HeadAngle = runningMetric.HeadAngle - angleBias;
                    snapshot.VerticalOscillation = runningMetric.Vo;
                    snapshot.VerticalOscillationLeft = runningMetric.VoLeft;
                    snapshot.VerticalOscillationRight = runningMetric.VoRight;
                    snapshot.VerticalOscillationStance = runningMetric.VoStance;
                    snapshot.VerticalOscillationFlight = runningMetric.VoFlight;
                    snapshot.ContactTime = (runningMetric.GroundTimeLeft + runningMetric.GroundTimeRight) * 0.5f;
                    snapshot.ContactTimeLeft = runningMetric.GroundTimeLeft;
                    snapshot.ContactTimeRight = runningMetric.GroundTimeRight;
                    snapshot.FlightTime = (runningMetric.FlightTimeLeft + runningMetric.FlightTimeRight) * 0.5f;
                    snapshot.FlightTimeLeft = runningMetric.FlightTimeLeft;
                    snapshot.FlightTimeRight = runningMetric.FlightTimeRight;
                    // Flight share in percent: flight 0.1 with contact 0.3 gives 25.
                    snapshot.ContactFlightRatio = snapshot.FlightTime * 100 / (snapshot.FlightTime + snapshot.ContactTime);
                    snapshot.ContactFlightRatioLeft = snapshot.FlightTimeLeft * 100 / (snapshot.FlightTimeLeft + snapshot.ContactTimeLeft);
                    snapshot.ContactFlightRatioRight = snapshot.FlightTimeRight * 100 / (snapshot.FlightTimeRight + snapshot.ContactTimeRight);
                    snapshot.MaxLoad = (runningMetric.MaxLoadLeft + runningMetric.MaxLoadRight) * 0.5f;
                    snapshot.MaxLoadLeft = runningMetric.MaxLoadLeft;
                    snapshot.MaxLoadRight = runningMetric.MaxLoadRight;
                    snapshot.Impact = runningMetric.ImpactLoadingRate;
                    snapshot.Balance = runningMetric.Balance;
                    snapshot.Stability = runningMetric.Consistencies;
                    snapshot.StabilityLeft = runningMetric.StabilityLeft;
                    snapshot.StabilityRight = runningMetric.StabilityRight;
                    snapshot.LegStiffness = runningMetric.LegStiffness;
                    // Step length is speed per minute over cadence, so 3 m/s at 180 gives 1;
                    // ForwardStance is speed × ContactTime, and ForwardFlight is the rest of the
                    // step.
                    snapshot.StepLength = (float) (speed.ToMps() * 60 / runningMetric.Cadence);
                    snapshot.ForwardStance = (float?) (speed.ToMps() * snapshot.ContactTime);
                    snapshot.ForwardFlight = snapshot.StepLength - snapshot.ForwardStance;
                    snapshot.OverStride = float.NaN;
                    snapshot.StepWidth = runningMetric.StepWidthFactor;
                    snapshot.StepAngle = runningMetric.StepAngle;
                }

                // Counts the metric toward the stamper's idle, walk or run time.
                switch (snapshot.State)
                {
                    case MetricStateIdle:
                        _timeStamper.AddNoneCount();
                        break;
                    case MetricStateWalk:
                        _timeStamper.AddWalkCount();
                        break;
                    case MetricStateRun:
                        _timeStamper.AddRunCount();
                        break;
                }

                _recordWriter.WriteMetric(snapshot);

                // Idle or walk resets the alerts; run pushes the snapshot only while Running, so
                // metrics that arrive while Paused or Finishing raise no alerts.
                switch (snapshot.State)
                {
                    case MetricStateIdle:
                    case MetricStateWalk:
                    {
                        if (_tts != null)
                        {
                            _alertManager.Reset();
                        }

                        break;
                    }
                    case MetricStateRun:
                    {
                        if (_tts != null && State == MonitorState.Running)
                        {
                            _alertManager.PushValue(snapshot);
                        }

                        break;
                    }
                }

                // Published atomically for Heartbeat and briefings running on other threads.
                Interlocked.Exchange(ref _lastSnapShot, snapshot);
            });
        }

        private void OnBleBatteryEvent(object sender, BatteryStatus batteryStatus)
        {
        }

        /// <summary>
        /// Maps the device's connect result to Success or Fail for the requester.
        /// </summary>
        private void OnBleConnectedEvent(object sender, ConnectResult connectResult)
        {
            ResponseRunningMonitorBleConnected(connectResult == ConnectResult.Success 
                ? CommandResult.Success 
                : CommandResult.Fail);
        }

        /// <summary>
        /// On success the session becomes Running and Resume starts timing and the heartbeat; the
        /// started response is sent for both success and failure.
        /// </summary>
        private void OnBleStartEvent(object sender, StartResult startResult)
        {
            if (startResult == StartResult.Success)
            {
                State = MonitorState.Running;
                Resume();
                _tts?.PushTts(new TtsRunningStartedBean());
            }

            ResponseRunningMonitorStarted(startResult == StartResult.Success ? CommandResult.Success : CommandResult.Fail);
        }

        /// <summary>
        /// Maps the location monitor's init result to Success or Fail for the requester.
        /// </summary>
        private void OnLocationMonitorInitialized(object sender, Core.Services.Beans.LocationInitResult locationInitResult)
        {
            ResponseRunningMonitorGpsInitialized(locationInitResult == Core.Services.Beans.LocationInitResult.Success 
                ? CommandResult.Success 
                : CommandResult.Fail);
        }

        /// <summary>
        /// Adds the distance between consecutive real fixes that are less than 10 seconds apart;
        /// after a longer gap no distance is added. Every fix is written.
        /// </summary>
        private void OnGeoPointEvent(object sender, GeoPoint geoPoint)
        {
            var lastGeoPoint = Interlocked.Exchange(ref _lastRealGeoPoint, geoPoint);
            if (lastGeoPoint != null)
            {
                var deltaTime = geoPoint.RegisteredTime.Subtract(lastGeoPoint.RegisteredTime);
                if (deltaTime.TotalSeconds < 10)
                {
                    var distance = lastGeoPoint.DistanceTo(geoPoint);

                    if(_tts != null)
                    {
                        var oldDistance = new Distance(_recordWriter.GetTotalDistance());
                        var newDistance = new Distance(oldDistance.ToMeter() + distance);
                        TryTtsBriefing(oldDistance, newDistance);
                    }
                    _recordWriter.AddDistance((float) distance);
                }
            }

            _recordWriter.WriteLocation(geoPoint);
        }

        /// <summary>
        /// Speaks a briefing when the whole-kilometre count changes, so 0.98 to 1.01 km triggers
        /// one and 1.2 to 1.5 km does not. Average pace is record seconds per kilometre: 300 s over
        /// 1.01 km gives about 297 s.
        /// </summary>
        private void TryTtsBriefing(Distance oldDistance, Distance newDistance)
        {
            if ((int) newDistance.ToKiloMeter() != (int) oldDistance.ToKiloMeter())
            {
                _tts.PushTts(new TtsBriefingBean
                {
                    RegisteredTime = DateTime.UtcNow,
                    RecordTime = _timeStamper.GetRecordTime(),
                    Distance = newDistance,
                    AveragePace = TimeSpan.FromSeconds(_timeStamper.GetRecordTime().TotalSeconds / newDistance.ToKiloMeter())
                });
            }
        }
    }
}
