/*
 * An Android foreground service that runs one running session and talks to the rest of the app
 * only through Xamarin.Forms MessagingCenter: each request message calls a handler here, and each
 * handler answers with a matching response message. On request it builds a BLE device connection,
 * a location monitor, and an alert manager paired with text-to-speech. BLE metric events become
 * running snapshots on a worker task; these are merged with location speed, written through the
 * temp record writer and fed to the alert manager, while geo points add measured distance. A 500
 * ms timer refreshes the foreground notification and disconnects the device once snapshots stop
 * arriving. Start expects BLE connect and GPS initialize to have run, and metric handling also
 * needs TTS initialize; replaced components are swapped with Interlocked.Exchange and the old one
 * disposed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Valvadex.Core.Droid;
using Valvadex.Core.Models.Domains;
using Valvadex.Ipc;
using Valvadex.Models.Beans;
using Valvadex.Services.Alert;
using Valvadex.Services.Ble;
using BatteryStatus = Valvadex.Services.Ble.Battery.Types.BatteryStatus;
using RunningMetric = Valvadex.Services.Ble.Behavior.Types.RunningMetric;
using Valvadex.Services.Ble.Enum;
using Valvadex.Services.Database;
using Valvadex.Services.Monitor;
using Valvadex.Services.Monitor.Enum;
using Valvadex.Services.Preferences;
using Valvadex.Services.Tts;
using Valvadex.Support;
using Valvadex.Support.Math;
using Valvadex.TextResources;
using nexus.protocols.ble;
using Prism;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using BleConnectionState = Valvadex.Services.Ble.Enum.BleConnectionState;
using LocationInitResult = Valvadex.Services.Monitor.Enum.LocationInitResult;
using LocationMonitor = Valvadex.Droid.Services.Monitor.LocationMonitor;
using Notification = Android.App.Notification;

namespace Valvadex.Droid.Native
{
    /// <summary>
    /// Session service driven by MessagingCenter requests; binding is not offered, and it
    /// implements the responder interface so its responses carry itself as sender.
    /// </summary>
    [Service]
    public class RunningMonitorService : Service, IRunningMonitorResponser
    {
        /// <summary>
        /// The brief notification is the foreground one and is rebuilt on every timer tick. The
        /// disconnect warning uses its own id so a reconnect can cancel it without removing the
        /// foreground notification.
        /// </summary>
        private const int BriefNotificationId = 1;
        private const int DisconnectNotificationId = 2;
        /// <summary>
        /// A parameterless Handler binds to the looper of the thread that builds it, which for an
        /// Android service is the main thread. Posts through it run BLE connect and dispose there,
        /// and it is also handed to the device connection as its dispatcher.
        /// </summary>
        private readonly Handler _mainThreadHandler = new Handler();

        private BleDeviceConnection? _deviceConnection;
        private MultilineTimeStamper? _timeStamper;
        private BaseLocationMonitor? _locationMonitor;
        private TempRecordWriter? _recordWriter;
        private StoppableTimer? _valueUpdater;
        private global::Valvadex.Droid.Services.Tts.TextToSpeech? _tts;
        private IBluetoothLowEnergyAdapter? _bleAdapter;

        private AlertManager? _alertManager;
        private RunningSnapShot? _lastSnapShot;
        private GeoPoint? _lastRealGeoPoint;

        /// <summary>
        /// Running sum and count of head angles, used only while no stored adjustment exists, so
        /// readings are centred on their own average so far.
        /// </summary>
        private float _headAngleSum;
        private int _headAngleCount;
        /// <summary>
        /// Loaded from the stored Preference in OnCreate; when null, AdjustedHeadAngle falls back
        /// to the running average.
        /// </summary>
        private float? _headAngleAdjustment;

        /// <summary>
        /// Moved between Running, Paused and Finishing by the request and BLE handlers; every
        /// pause, resume, finish, brief and timer tick checks it first.
        /// </summary>
        public MonitorState State { get; protected set; }
        /// <summary>
        /// Static so other code can read it without holding the service; set On in OnStartCommand
        /// and Off in OnDestroy, and only when the Application is MainApplication.
        /// </summary>
        public static BackgroundServiceConsts.State BackgroundState { get; private set; } = BackgroundServiceConsts.State.StateOff;

        /// <summary>
        /// With no stored adjustment, a finite reading is first added to the running average and
        /// then has that average subtracted. For readings 10 then 20, the first returns 10 - 10 = 0
        /// and the second 20 - 15 = 5. A NaN or infinite reading is left out of the average, and
        /// the subtraction leaves it NaN or infinite. With a stored adjustment of 3, a reading of
        /// 10 returns 7.
        /// </summary>
        public float AdjustedHeadAngle(float headAngle)
        {
            if (_headAngleAdjustment == null)
            {
                if (!float.IsNaN(headAngle) && !float.IsInfinity(headAngle))
                {
                    _headAngleSum += headAngle;
                    ++_headAngleCount;
                }

                float average = _headAngleCount == 0 ? 0f : _headAngleSum / _headAngleCount;
                return headAngle - average;
            }

            return headAngle - _headAngleAdjustment.Value;
        }

        /// <summary>
        /// Passed to BleDeviceConnection so it can marshal its own work onto the main thread.
        /// </summary>
        private void RunOnMainThread(Action action) => _mainThreadHandler.Post(action);

        #region Service Override
        /// <summary>
        /// Registers the request listeners before anything else so no request sent after creation
        /// is missed, and resolves the BLE adapter once from the Prism container for later
        /// connections.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            RegisterRunningMonitorRequestListener();

            _bleAdapter = (IBluetoothLowEnergyAdapter) Prism.PrismApplicationBase.Current.Container.Resolve(typeof(IBluetoothLowEnergyAdapter));

            // On API 26 and up, an existing channel named after the app is deleted;
            // BuildNotification then creates it again, so it carries the low-importance, silent
            // settings from CreateNotificationChannel.
            if ((int) Build.VERSION.SdkInt >= 26)
            {
                var notificationManager = GetSystemService(NotificationService) as NotificationManager;

                var channels = notificationManager?.NotificationChannels.Select(channel => channel.Id);
                if (channels != null && channels.Contains(AppInfo.Name) && notificationManager != null)
                {
                    notificationManager.DeleteNotificationChannel(AppInfo.Name);
                }
            }

            // init TimeStamper
            _timeStamper = new MultilineTimeStamper();

            // Reads only the first stored Preference. If there is none, or its HeadAngleAdjustment
            // is null, the field stays null and the running average is used.
            using (var realm = Realm.GetInstance())
            {
                Preference? preference = realm.All<Preference>().FirstOrDefault();
                if (preference != null)
                {
                    _headAngleAdjustment = preference?.HeadAngleAdjustment;
                }
            }
        }

        /// <summary>
        /// Goes to the foreground with an "initializing" notification before anything else. It
        /// reports Created on every start command, so requesters can begin sending connect and
        /// initialize requests.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent? intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            Notification notification = BuildNotification(TextResource.Common_NotificationStateInitializing);
            StartForeground(BriefNotificationId, notification);

            // notification background service started
            if (Application is MainApplication mainApplication)
            {
                BackgroundState = BackgroundServiceConsts.State.StateOn;
                mainApplication.ResponseBackgroundServiceStarted();
            }

            ResponseRunningMonitorCreated();
            return base.OnStartCommand(intent, flags, startId);
        }

        /// <summary>
        /// The channel is low importance, and its single zero-length vibration pattern and null
        /// sound keep the notification, rebuilt every 500 ms, from buzzing or ringing. Returns the
        /// id so the builder can use it directly.
        /// </summary>
        private string CreateNotificationChannel(string channelId, string channelName)
        {
            var channel = new NotificationChannel(channelId, channelName, NotificationImportance.Low);

            channel.SetVibrationPattern(new long[] {0});
            channel.EnableVibration(true);
            channel.SetSound(null, null);

            var notificationManager = GetSystemService(NotificationService) as NotificationManager;
            notificationManager?.CreateNotificationChannel(channel);

            return channelId;
        }

        /// <summary>
        /// Releases whatever is still held. Each field is swapped to null first, so components
        /// already released by finish or cancel are skipped. The record writer gets WriteRecord
        /// rather than Dispose, and the time stamper is simply dropped.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            Interlocked.Exchange(ref _deviceConnection, null)?.Dispose();
            Interlocked.Exchange(ref _alertManager, null)?.Dispose();
            Interlocked.Exchange(ref _tts, null)?.Dispose();
            Interlocked.Exchange(ref _recordWriter, null)?.WriteRecord();
            Interlocked.Exchange(ref _timeStamper, null);
            Interlocked.Exchange(ref _locationMonitor, null)?.Dispose();
            Interlocked.Exchange(ref _valueUpdater, null)?.Dispose();

            // Unsubscribing here stops MessagingCenter from invoking this destroyed instance on
            // later requests.
            UnRegisterRunningMonitorRequestListener();

            // send notification that background service destroyed
            if (Application is MainApplication mainApplication)
            {
                BackgroundState = BackgroundServiceConsts.State.StateOff;
                mainApplication.ResponseBackgroundServiceFinished();
            }
        }

        /// <summary>
        /// Binding is refused; all communication goes through MessagingCenter messages.
        /// </summary>
        public override IBinder? OnBind(Intent? intent) => null;
        #endregion

        #region Notify
        /// <summary>
        /// Builds the notification on the app-named channel, creating the channel on API 26 and up
        /// on each call. Tapping it brings MainActivity forward as SingleTop. Request code 0 with
        /// UpdateCurrent makes each rebuild reuse and update the same PendingIntent.
        /// </summary>
        private Notification BuildNotification(string message)
        {
            var chanelName = "";
            Notification.Builder builder;

            if ((int) Build.VERSION.SdkInt >= 26)
            {
                chanelName = CreateNotificationChannel(AppInfo.Name, nameof(RunningMonitorService));
                builder = new Notification.Builder(this, chanelName);
            }
            else
            {
                builder = new Notification.Builder(this);
            }

            builder.SetContentTitle(AppInfo.Name);
            builder.SetContentText(message);
            builder.SetSmallIcon(Resource.Drawable.valvadex_icon);

            var intent = new Intent(this, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.SingleTop);

            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.UpdateCurrent);
            builder.SetContentIntent(pendingIntent);

            return builder.Build();
        }
        #endregion

        #region Register
        /// <summary>
        /// Each key maps to one handler. BleConnect carries a BleConnectSetting and GpsInitialize a
        /// bool; the rest carry no payload.
        /// </summary>
        public void RegisterRunningMonitorRequestListener()
        {
            MessagingCenter.Subscribe<IRunningMonitorRequester, BleConnectSetting>(this, RunningMonitorConsts.KeyBleConnect, OnRequestRunningMonitorBleConnect);
            MessagingCenter.Subscribe<IRunningMonitorRequester, bool>(this, RunningMonitorConsts.KeyGpsInitialize, OnRequestRunningMonitorGpsInitialize);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyTtsInitialize, OnRequestRunningMonitorTtsInitialize);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyCancel, OnRequestRunningMonitorCancel);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyStart, OnRequestRunningMonitorStart);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyRestart, OnRequestRunningMonitorRestart);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyPause, OnRequestRunningMonitorPause);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyResume, OnRequestRunningMonitorResume);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyFinish, OnRequestRunningMonitorFinish);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyState, OnRequestRunningMonitorState);
            MessagingCenter.Subscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyBrief, OnRequestRunningMonitorBrief);
        }

        /// <summary>
        /// The type arguments must mirror those used in RegisterRunningMonitorRequestListener,
        /// because MessagingCenter matches subscriptions by key and by sender and payload types.
        /// </summary>
        public void UnRegisterRunningMonitorRequestListener()
        {
            MessagingCenter.Unsubscribe<IRunningMonitorRequester, BleConnectSetting>(this, RunningMonitorConsts.KeyBleConnect);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester, bool>(this, RunningMonitorConsts.KeyGpsInitialize);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyTtsInitialize);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyCancel);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyStart);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyRestart);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyPause);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyResume);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyFinish);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyState);
            MessagingCenter.Unsubscribe<IRunningMonitorRequester>(this, RunningMonitorConsts.KeyBrief);
        }
        #endregion

        #region Receive Request
        /// <summary>
        /// Replaces any existing connection, disposing the old one, and builds the new one from the
        /// adapter resolved in OnCreate and the setting's device, height and step offset. All event
        /// handlers are attached before Connect is posted to the main thread, so no early event is
        /// missed. Success is reported later through OnBleConnectedEvent.
        /// </summary>
        public void OnRequestRunningMonitorBleConnect(IRunningMonitorRequester requester, BleConnectSetting setting)
        {
            Guid deviceGuid = setting.DeviceGuid;
            float userHeight = setting.Height;
            int stepCountOffset = setting.StepCountOffset;

            Interlocked.Exchange(ref _deviceConnection, new BleDeviceConnection(_bleAdapter, deviceGuid, stepCountOffset, userHeight, RunOnMainThread))?.Dispose();
            BleDeviceConnection newConnection = _deviceConnection;

            newConnection.StartEvent += OnBleStartEvent;
            newConnection.ConnectedEvent += OnBleConnectedEvent;
            newConnection.BatteryEvent += OnBleBatteryEvent;
            newConnection.MetricEvent += OnBleMetricEvent;
            newConnection.DisconnectedEvent += OnBleDisconnectedEvent;

            _mainThreadHandler.Post(() => { newConnection.Connect(setting.AutoStart); });
        }

        /// <summary>
        /// The new location monitor shares the service's time stamper. Its result comes back
        /// asynchronously through InitializeEvent, and the isOutdoor flag is read back at start for
        /// the record's start point.
        /// </summary>
        public void OnRequestRunningMonitorGpsInitialize(IRunningMonitorRequester requester, bool isOutdoor)
        {
            Interlocked.Exchange(ref _locationMonitor, new LocationMonitor(_timeStamper))?.Dispose();

            _locationMonitor.InitializeEvent += OnLocationMonitorInitialized;
            _locationMonitor.GeoPointEvent += OnGeoPointEvent;

            _locationMonitor.Initialize(isOutdoor);
        }

        /// <summary>
        /// Replaces both the alert manager and the TTS engine. Alert TTS events are queued on the
        /// engine, and the engine's speaking state is copied into the alert manager's IsSpeaking.
        /// Success is reported at once, without waiting on the engine.
        /// </summary>
        public void OnRequestRunningMonitorTtsInitialize(IRunningMonitorRequester requester)
        {
            Interlocked.Exchange(ref _alertManager, new AlertManager())?.Dispose();
            Interlocked.Exchange(ref _tts, new global::Valvadex.Droid.Services.Tts.TextToSpeech())?.Dispose();

            _alertManager.TtsEvent += (_, bean) => _tts?.PushTts(bean);

            // The handler reads _alertManager when the event fires. After finish or destroy has
            // cleared that field, the access throws, and the catch absorbs it.
            _tts.SpeakingStateEvent += (_, state) =>
            {
                try
                {
                    switch (state)
                    {
                        case SpeakingState.None:
                            _alertManager.IsSpeaking = false;
                            break;
                        case SpeakingState.Speaking:
                            _alertManager.IsSpeaking = true;
                            break;
                    }
                }
                catch (Exception)
                {
                }
            };
            
            ResponseRunningMonitorTtsInitialized(CommandResult.Success);
        }

        /// <summary>
        /// Drops the device connection and location monitor. The connection is disposed on the main
        /// thread, where it was connected. StopSelf runs in the finally whether or not this
        /// succeeds, so OnDestroy releases everything else.
        /// </summary>
        public void OnRequestRunningMonitorCancel(IRunningMonitorRequester requester)
        {
            try
            {
                BleDeviceConnection? connection = Interlocked.Exchange(ref _deviceConnection, null);
                _mainThreadHandler.Post(() => { connection?.Dispose(); });

                Interlocked.Exchange(ref _locationMonitor, null)?.Dispose();
                ResponseRunningMonitorCancelled(CommandResult.Success);
            }
            catch (Exception)
            {
                ResponseRunningMonitorCancelled(CommandResult.Failed);
            }
            finally
            {
                StopSelf();
            }
        }

        /// <summary>
        /// Starts the time stamper, opens a temp record with its start point, and starts location
        /// recording and a 500 ms UpdateValue timer. It then asks the device to start. It
        /// dereferences the time stamper, location monitor and device connection, so BLE connect
        /// and GPS initialize must have run first. State turns Running only when OnBleStartEvent
        /// reports success.
        /// </summary>
        public void OnRequestRunningMonitorStart(IRunningMonitorRequester requester)
        {
            // 타임스탬프 시작
            _timeStamper.SetStartTime();

            // 임시 기록 파일 생성
            Interlocked.Exchange(ref _recordWriter, new TempRecordWriter(_timeStamper));

            _recordWriter.WriteStartPoint(_locationMonitor.IsOutdoor);

            _locationMonitor.StartRecord();

            // Any earlier timer is disposed. UpdateValue returns early until State is Running, so
            // ticks before the device confirms do nothing.
            Interlocked.Exchange(ref _valueUpdater, new StoppableTimer(TimeSpan.FromMilliseconds(500), UpdateValue, true))?.Dispose();
            _valueUpdater.Start();

            var connection = _deviceConnection;
            if (connection.State != BleConnectionState.Connected)
            {
                // Posted, rather than sent inline, so the InvalidState reply reaches requesters
                // after this handler returns.
                _mainThreadHandler.Post(() => ResponseRunningMonitorStarted(CommandResult.InvalidState));
            }
            else
            {
                connection.SendStartMessage();
            }
        }

        /// <summary>
        /// Resends the start message only from Paused or Finishing with a live connection;
        /// otherwise the request is silently ignored. A successful start comes back through
        /// OnBleStartEvent, which resumes the session.
        /// </summary>
        public void OnRequestRunningMonitorRestart(IRunningMonitorRequester requester)
        {
            if ((State == MonitorState.Paused || State == MonitorState.Finishing) && _deviceConnection?.State == BleConnectionState.Connected)
            {
                _deviceConnection?.SendStartMessage();
            }
        }

        /// <summary>
        /// Closes a Running or Paused session. It reports the temp record index, or -1 when there
        /// was no active session, and stops the service either way.
        /// </summary>
        public void OnRequestRunningMonitorFinish(IRunningMonitorRequester requester)
        {
            // && binds tighter than ||, so this reads (not Running and not Paused) or Finishing.
            // For example, Ready gives -1, Running continues, and a second finish while Finishing
            // gives -1.
            if (State != MonitorState.Running && State != MonitorState.Paused || State == MonitorState.Finishing)
            {
                ResponseRunningMonitorFinished(-1);
                StopSelf();
                return;
            }

            // Set before disconnecting, so a disconnect callback arriving anyway returns early
            // instead of pausing and warning.
            State = MonitorState.Finishing;

            BleDeviceConnection? connection = Interlocked.Exchange(ref _deviceConnection, null);
            if (connection?.State == BleConnectionState.Connected)
            {
                // Detached before Disconnect so this intentional disconnect does not raise the
                // lost-connection notification or response.
                connection.DisconnectedEvent -= OnBleDisconnectedEvent;
                connection.Disconnect();
            }

            // Read before Flush and WriteRecord, while the writer is still held; it is the value
            // sent in the Finished response.
            long recordIndex = _recordWriter.GetRecordIndex();

            // 남은 반환 데이터 기입
            _recordWriter.Flush();

            // dispose 리스소들
            Interlocked.Exchange(ref _alertManager, null)?.Dispose();
            // Every field is cleared here, so the OnDestroy triggered by StopSelf finds nothing
            // left to release twice.
            Interlocked.Exchange(ref _tts, null)?.Dispose();
            Interlocked.Exchange(ref _recordWriter, null)?.WriteRecord();
            Interlocked.Exchange(ref _timeStamper, null);
            Interlocked.Exchange(ref _locationMonitor, null)?.Dispose();
            Interlocked.Exchange(ref _valueUpdater, null)?.Dispose();

            ResponseRunningMonitorFinished(recordIndex);
            StopSelf();
        }

        /// <summary>
        /// Only a Running session can pause; any other state gets InvalidState.
        /// </summary>
        public void OnRequestRunningMonitorPause(IRunningMonitorRequester requester)
        {
            if (State != MonitorState.Running)
            {
                ResponseRunningMonitorPaused(CommandResult.InvalidState);
                return;
            }

            Pause();
        }

        /// <summary>
        /// Also called by the disconnect handler. Stopping the timer freezes the notification and
        /// the stall check. Clearing the last snapshot makes the next metric count as a first one:
        /// the larger virtual distance factor and the full step count are used.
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

        /// <summary>
        /// Only a Paused session can resume; any other state gets InvalidState.
        /// </summary>
        public void OnRequestRunningMonitorResume(IRunningMonitorRequester requester)
        {
            if (State != MonitorState.Paused)
            {
                ResponseRunningMonitorResumed(CommandResult.InvalidState);
                return;
            }

            Resume();
        }

        /// <summary>
        /// Mirrors Pause step for step and restarts the timer. OnBleStartEvent also calls it after
        /// the first successful start, so that path also sends a Resumed response and writes a
        /// resume marker.
        /// </summary>
        private void Resume()
        {
            State = MonitorState.Running;
            _alertManager?.Reset();
            _timeStamper?.Resume();
            _recordWriter?.WriteResume();
            _locationMonitor?.Resume();
            _valueUpdater?.Start();

            ResponseRunningMonitorResumed(CommandResult.Success);
        }

        /// <summary>
        /// Replies with the current MonitorState, whatever it is.
        /// </summary>
        public void OnRequestRunningMonitorState(IRunningMonitorRequester requester) => ResponseRunningMonitorStated(State);

        /// <summary>
        /// Outside Running or Paused it replies with null. Otherwise times come from the time
        /// stamper and distance from the record writer. Current speed is zero when no snapshot is
        /// held, for example just after a pause.
        /// </summary>
        public void OnRequestRunningMonitorBrief(IRunningMonitorRequester requester)
        {
            if (State != MonitorState.Running && State != MonitorState.Paused)
            {
                ResponseRunningMonitorBriefed(null);
                return;
            }

            var briefing = new Briefing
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
        #endregion

        #region Respond
        /// <summary>
        /// Each response casts this to IRunningMonitorResponser because subscribers filter on that
        /// sender type. Each payload type must match the subscriber's type argument.
        /// </summary>
        public void ResponseRunningMonitorCreated() => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyCreated);

        public void ResponseRunningMonitorBleConnected(CommandResult commandResult) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyBleConnected, commandResult);

        public void ResponseRunningMonitorGpsInitialized(CommandResult commandResult) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyGpsInitialized, commandResult);

        public void ResponseRunningMonitorTtsInitialized(CommandResult commandResult) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyTtsInitialized, commandResult);

        public void ResponseRunningMonitorCancelled(CommandResult commandResult) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyCancelled, commandResult);

        public void ResponseRunningMonitorStarted(CommandResult commandResult) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyStarted, commandResult);

        public void ResponseRunningMonitorPaused(CommandResult commandResult) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyPaused, commandResult);

        public void ResponseRunningMonitorResumed(CommandResult commandResult) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyResumed, commandResult);

        public void ResponseRunningMonitorFinished(long tempRunningRecordIndex) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyFinished, tempRunningRecordIndex);

        public void ResponseRunningMonitorStated(MonitorState state) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyStated, state);

        public void ResponseRunningMonitorBriefed(Briefing briefing) => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyBrifed, briefing);

        public void ResponseRunningMonitorConnectionLost() => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyConnectionLost);

        public void ResponseRunningMonitorGpsDisabled() => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyGpsDisabled);

        public void ResponseRunningMonitorGpsEnabled() => MessagingCenter.Send((IRunningMonitorResponser) this, RunningMonitorConsts.KeyGpsEnabled);
        #endregion

        #region BleDeviceConnection Event
        /// <summary>
        /// Acts only on Explicit and FromRemote results. After a 300 ms delay it leaves a Finishing
        /// or Ready session alone. Otherwise it pauses, shows the disconnect notification, sends
        /// ConnectionLost and queues a spoken warning. The TTS push is wrapped so a failure there
        /// does not fault the continuation.
        /// </summary>
        private async void OnBleDisconnectedEvent(object sender, DisconnectResult disconnectResult)
        {
            if (disconnectResult == DisconnectResult.Explicit || disconnectResult == DisconnectResult.FromRemote)
            {
                await Task.Delay(300).ContinueWith(task =>
                {
                    if (State == MonitorState.Finishing || State == MonitorState.Ready)
                    {
                        return;
                    }
                    else
                    {
                        Pause();
                    }

                    Notification notification = BuildNotification(TextResource.Common_DialogBleDeviceDisconnectedContent);

                    var notificationManager = GetSystemService(NotificationService) as NotificationManager;
                    notificationManager?.Notify(DisconnectNotificationId, notification);

                    ResponseRunningMonitorConnectionLost();

                    try
                    {
                        _tts?.PushTts(new TtsDeviceDisconnectedBean());
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }

        /// <summary>
        /// Runs on a thread-pool task so the BLE event returns quickly. It reads the location
        /// monitor, record writer, time stamper and alert manager without null checks, so all four
        /// must be in place.
        /// </summary>
        private void OnBleMetricEvent(object sender, RunningMetric runningMetric)
        {
            Task.Run(() =>
            {
                //
                //  calculate running values
                //
                Speed speed = _locationMonitor.GetCurrentSpeed(runningMetric.State, runningMetric.Cadence, runningMetric.Vo);
                float weight = _recordWriter.GetWeight();

                // When speed is virtual and finite, distance is estimated as speed times a factor:
                // 6.4 with no previous snapshot, 2.0 otherwise. At 3 m/s that adds 19.2 m or 6 m.
                // A geo point holding only times and speed is written for it, and the distance can
                // trigger a spoken milestone.
                if (speed.IsVirtual && !double.IsNaN(speed.ToMps()) && !double.IsInfinity(speed.ToMps()))
                {
                    float virtualDistance = (float) (speed.ToMps() * (_lastSnapShot == null ? 6.4f : 2.0f));
                    Distance oldTotalDistance = new Distance(_recordWriter.GetTotalDistance());
                    Distance newTotalDistance = new Distance(oldTotalDistance.ToMeter() + virtualDistance);

                    TryTtsBriefing(oldTotalDistance, newTotalDistance);

                    _recordWriter.AddDistance(virtualDistance);

                    var geoPoint = new GeoPoint
                    {
                        RegisteredTime = DateTimeOffset.UtcNow,
                        TotalTime = _timeStamper.GetTotalTime(),
                        ActivityTime = _timeStamper.GetActiveTime(),
                        RunningTime = _timeStamper.GetRunningTime(),
                        RecordingTime = _timeStamper.GetRecordTime(),
                        Speed = speed
                    };

                    _recordWriter.WriteLocation(geoPoint);
                }

                // With no previous snapshot, or when the previous state was 0, the device's
                // absolute StepCount is added; otherwise only StepCountDiff is added.
                if (_lastSnapShot == null || _lastSnapShot.State == 0)
                {
                    _recordWriter.AddStep(runningMetric.StepCount);
                }
                else
                {
                    _recordWriter.AddStep(runningMetric.StepCountDiff);
                }

                float? totalDistance = _recordWriter.GetTotalDistance();
                int totalStepCount = _recordWriter.GetTotalStepCount();

                // Calories are distance times weight times 0.001023; 5000 m at weight 70 gives
                // about 358. A null total distance leaves Calories null.
                var runningSnapShot = new RunningSnapShot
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

                // State 2 with a NaN cadence, or a cadence of 130 or less, is downgraded to 1. For
                // example, cadence 128 counts as state 1, and 150 stays 2.
                if (runningSnapShot.State == 2 && (float.IsNaN(runningSnapShot.Cadence.Value) || runningSnapShot.Cadence <= 130))
                {
                    runningSnapShot.State = 1;
                }

                // The detailed gait metrics are filled only for state 2; other states keep their
                // defaults.
                if (runningSnapShot.State == 2)
                {
                    runningSnapShot.HeadAngle = AdjustedHeadAngle(runningMetric.HeadAngle);
                    runningSnapShot.VerticalOscillation = AdjustNanAverage(runningMetric.Vo, runningMetric.VoLeft, runningMetric.VoRight);
                    runningSnapShot.VerticalOscillationLeft = runningMetric.VoLeft;
                    runningSnapShot.VerticalOscillationRight = runningMetric.VoRight;
                    runningSnapShot.VerticalOscillationStance = runningMetric.VoStance;
                    runningSnapShot.VerticalOscillationFlight = runningMetric.VoFlight;
                    runningSnapShot.ContactTime = AdjustNanAverage(float.NaN, runningMetric.GroundTimeLeft, runningMetric.GroundTimeRight);
                    runningSnapShot.ContactTimeLeft = runningMetric.GroundTimeLeft;
                    runningSnapShot.ContactTimeRight = runningMetric.GroundTimeRight;
                    runningSnapShot.FlightTime = AdjustNanAverage(float.NaN, runningMetric.FlightTimeLeft, runningMetric.FlightTimeRight);
                    runningSnapShot.FlightTimeLeft = runningMetric.FlightTimeLeft;
                    runningSnapShot.FlightTimeRight = runningMetric.FlightTimeRight;
                    // Flight share of one step as a percentage: flight 100 and contact 200 gives
                    // 100 * 100 / 300, about 33.3.
                    runningSnapShot.ContactFlightRatio = runningSnapShot.FlightTime * 100 / (runningSnapShot.FlightTime + runningSnapShot.ContactTime);
                    runningSnapShot.ContactFlightRatioLeft = runningSnapShot.FlightTimeLeft * 100 / (runningSnapShot.FlightTimeLeft + runningSnapShot.ContactTimeLeft);
                    runningSnapShot.ContactFlightRatioRight = runningSnapShot.FlightTimeRight * 100 / (runningSnapShot.FlightTimeRight + runningSnapShot.ContactTimeRight);
                    runningSnapShot.MaxLoad = AdjustNanAverage(float.NaN, runningMetric.MaxLoadLeft, runningMetric.MaxLoadRight);
                    runningSnapShot.MaxLoadLeft = runningMetric.MaxLoadLeft;
                    runningSnapShot.MaxLoadRight = runningMetric.MaxLoadRight;
                    runningSnapShot.Impact = runningMetric.ImpactLoadingRate;
                    runningSnapShot.Balance = runningMetric.Balance;
                    runningSnapShot.Stability = runningMetric.Consistencies;
                    runningSnapShot.StabilityLeft = runningMetric.StabilityLeft;
                    runningSnapShot.StabilityRight = runningMetric.StabilityRight;
                    runningSnapShot.LegStiffness = runningMetric.LegStiffness;
                    // Speed times 60 divided by cadence: 3 m/s at 180 gives 1.0.
                    runningSnapShot.StepLength = (float) (speed.ToMps() * 60.0 / runningMetric.Cadence);
                    runningSnapShot.ForwardStance = (float?) (speed.ToMps() * runningSnapShot.ContactTime);
                    runningSnapShot.ForwardFlight = runningSnapShot.StepLength - runningSnapShot.ForwardStance;
                    runningSnapShot.OverStride = float.NaN;
                    runningSnapShot.StepWidth = runningMetric.StepWidthFactor;
                    runningSnapShot.StepAngle = runningMetric.StepAngle;
                }

                // Each snapshot bumps the time stamper's count for its state: 0 none, 1 walk, 2
                // run.
                switch (runningSnapShot.State)
                {
                    case 0:
                        _timeStamper.AddNoneCount();
                        break;
                    case 1:
                        _timeStamper.AddWalkCount();
                        break;
                    case 2:
                        _timeStamper.AddRunCount();
                        break;
                }

                _recordWriter.WriteMetric(runningSnapShot);

                // Non-running states reset the alert manager. A running snapshot feeds alerts only
                // while the service is Running, so paused sessions raise no coaching.
                switch (runningSnapShot.State)
                {
                    case 0:
                    case 1:
                        _alertManager.Reset();
                        break;
                    case 2:
                        if (State == MonitorState.Running)
                        {
                            _alertManager.PushValue(runningSnapShot);
                        }

                        break;
                }

                // Stored last, so the checks above still saw the previous snapshot.
                Interlocked.Exchange(ref _lastSnapShot, runningSnapShot);
            });
        }

        /// <summary>
        /// Keeps a non-NaN average. Otherwise it averages the sides that are not NaN: (NaN, 10, 12)
        /// gives 11, (NaN, 10, NaN) gives 10, and both sides NaN gives NaN.
        /// </summary>
        private float AdjustNanAverage(float average, float left, float right)
        {
            if (float.IsNaN(average))
            {
                if (!float.IsNaN(left) && !float.IsNaN(right))
                {
                    return (left + right) / 2.0f;
                }
                else if (!float.IsNaN(left))
                {
                    return left;
                }
                else
                {
                    return right;
                }
            }

            return average;
        }

        /// <summary>
        /// Battery updates are received but ignored.
        /// </summary>
        private void OnBleBatteryEvent(object sender, BatteryStatus batteryStatus)
        {
        }

        /// <summary>
        /// Any connect callback cancels the disconnect warning, even a failed one. The result is
        /// then mapped to Success or Failed.
        /// </summary>
        private void OnBleConnectedEvent(object sender, ConnectResult connectResult)
        {
            // cancel disconnected notification
            var notificationManager = GetSystemService(NotificationService) as NotificationManager;
            notificationManager?.Cancel(DisconnectNotificationId);

            ResponseRunningMonitorBleConnected(connectResult == ConnectResult.Success ? CommandResult.Success : CommandResult.Failed);
        }

        /// <summary>
        /// On success it sets Running and runs Resume, which restarts the stamper, timer and
        /// location updates, then queues a spoken start notice. Any other result leaves State
        /// untouched and reports Failed.
        /// </summary>
        private void OnBleStartEvent(object sender, StartResult startResult)
        {
            if (startResult == StartResult.Success)
            {
                State = MonitorState.Running;
                Resume();

                _tts?.PushTts(new TtsRunningStartedBean());
            }

            ResponseRunningMonitorStarted(startResult == StartResult.Success ? CommandResult.Success : CommandResult.Failed);
        }
        #endregion

        #region Location Monitor Event
        /// <summary>
        /// Maps the location init result onto the GPS initialized response.
        /// </summary>
        private void OnLocationMonitorInitialized(object sender, LocationInitResult locationInitResult) => ResponseRunningMonitorGpsInitialized(locationInitResult == LocationInitResult.Success ? CommandResult.Success : CommandResult.Failed);

        /// <summary>
        /// Swaps in the new point as the reference. Distance is added only when the previous point
        /// is under 10 seconds older: points 4 s apart and 12 m apart add 12 m, while 15 s apart
        /// add nothing. The point itself is always written.
        /// </summary>
        private void OnGeoPointEvent(object sender, GeoPoint geoPoint)
        {
            GeoPoint lastRealGeoPoint = Interlocked.Exchange(ref _lastRealGeoPoint, geoPoint);

            if (lastRealGeoPoint != null)
            {
                double gap = geoPoint.RegisteredTime.Subtract(lastRealGeoPoint.RegisteredTime).TotalSeconds;

                if (gap < 10)
                {
                    double distance = lastRealGeoPoint.DistanceTo(geoPoint);
                    Distance oldTotalDistance = new Distance(_recordWriter.GetTotalDistance());
                    Distance newTotalDistance = new Distance(oldTotalDistance.ToMeter() + distance);

                    TryTtsBriefing(oldTotalDistance, newTotalDistance);

                    _recordWriter.AddDistance((float) distance);
                }
            }

            _recordWriter.WriteLocation(geoPoint);
        }
        #endregion

        #region Alert
        /// <summary>
        /// Speaks a milestone when the distance crosses a unit boundary, in kilometres or miles by
        /// preference. Half-unit settings use 500 m or 2640 ft steps instead, so 1480 m to 1520 m
        /// moves from step 2 to 3. Average pace divides record seconds by whole-unit distance: 600
        /// s over 2 km gives 300 s per km.
        /// </summary>
        private void TryTtsBriefing(Distance oldDistance, Distance newDistance)
        {
            if (PreferencesHelper.MilestoneType == (int) MilestoneType.None)
            {
                return;
            }

            bool unitMeasureMetric = PreferencesHelper.MilestoneType == (int) MilestoneType.Kilometer;

            int currentRange = unitMeasureMetric ? (int) newDistance.ToKiloMeter() : (int) newDistance.ToMiles();
            int prevRange = unitMeasureMetric ? (int) oldDistance.ToKiloMeter() : (int) oldDistance.ToMiles();

            if (PreferencesHelper.MilestoneValue == (int) MilestoneValue.HalfUnit || PreferencesHelper.MilestoneValue == (int) MilestoneValue.HalfUnitLiveCoaching)
            {
                currentRange = unitMeasureMetric ? (int) newDistance.ToMeter() / 500 : (int) newDistance.ToFeets() / 2640;
                prevRange = unitMeasureMetric ? (int) oldDistance.ToMeter() / 500 : (int) oldDistance.ToFeets() / 2640;
            }

            if (currentRange != prevRange)
            {
                // Reads the field once into a local; PushTts is then called on that instance with
                // no null check.
                var tts = _tts;
                var briefingBean = new TtsBriefingBean
                {
                    Distance = newDistance
                };
                ((TtsBean) briefingBean).RegisteredTime = DateTime.UtcNow;
                briefingBean.RecordTime = _timeStamper.GetRecordTime();
                briefingBean.AveragePace = TimeSpan.FromSeconds(_timeStamper.GetRecordTime().TotalSeconds / (unitMeasureMetric ? newDistance.ToKiloMeter() : newDistance.ToMiles()));

                tts.PushTts(briefingBean);
            }
        }
        #endregion

        #region Value Update
        /// <summary>
        /// Timer callback every 500 ms, acting only while Running. With no snapshot yet, or the
        /// last snapshot under 10 s old on the total clock, it broadcasts a brief and refreshes the
        /// foreground notification with the record time. After 10 s without a snapshot it
        /// disconnects the device and stops the timer, swallowing any exception.
        /// </summary>
        private void UpdateValue()
        {
            if (State != MonitorState.Running)
            {
                return;
            }

            if (_lastSnapShot == null || _timeStamper.GetTotalTime().Subtract(_lastSnapShot.TotalTime).TotalSeconds < 10)
            {
                // Called with a null requester, which the brief handler never reads.
                OnRequestRunningMonitorBrief(null);
                StartForeground(BriefNotificationId, BuildNotification(_timeStamper.GetRecordTime().ToString(@"hh\:mm\:ss")));
                return;
            }

            try
            {
                _deviceConnection?.Disconnect();
                _valueUpdater.Stop();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
