/*
 * String names for each running-monitor message. There is one per request and one per reply,
 * matching the methods of the running-monitor requester and responder interfaces.
 */
namespace Valvadex.Ipc
{
    public static class RunningMonitorConsts
    {
        /// <summary>
        /// The eleven request names, one for each Request method of IRunningMonitorRequester. Every
        /// value ends in RunningMonitor, which keeps these names distinct from the
        /// background-service names.
        /// </summary>
        public const string KeyBleConnect = "BleConnectRunningMonitor";
        public const string KeyGpsInitialize = "GpsInitializeRunningMonitor";
        public const string KeyTtsInitialize = "TtsInitializeRunningMonitor";
        public const string KeyCancel = "CancelRunningMonitor";
        public const string KeyStart = "StartRunningMonitor";
        public const string KeyFinish = "FinishRunningMonitor";
        public const string KeyRestart = "RestartRunningMonitor";
        public const string KeyPause = "PauseRunningMonitor";
        public const string KeyResume = "ResumeRunningMonitor";
        public const string KeyState = "StateRunningMonitor";
        public const string KeyBrief = "BriefRunningMonitor";

        /// <summary>
        /// Reply names for the answers to those requests; restart has no reply name.
        /// </summary>
        public const string KeyCreated = "CreatedRunningMonitor";
        public const string KeyBleConnected = "BleConnectedRunningMonitor";
        public const string KeyGpsInitialized = "GpsInitializedRunningMonitor";
        public const string KeyTtsInitialized = "TtsInitializedRunningMonitor";
        public const string KeyCancelled = "CancelledRunningMonitor";
        public const string KeyStarted = "StartedRunningMonitor";
        public const string KeyPaused = "PausedRunningMonitor";
        public const string KeyResumed = "ResumedRunningMonitor";
        public const string KeyFinished = "FinishedRunningMonitor";
        public const string KeyStated = "StatedRunningMonitor";
        public const string KeyBrifed = "BriefedRunningMonitor";

        /// <summary>
        /// The connection-loss and GPS on/off names are replies that answer no request.
        /// </summary>
        public const string KeyConnectionLost = "ConnectionLostRunningMonitor";

        public const string KeyGpsDisabled = "GpsDisabledRunningMonitor";
        public const string KeyGpsEnabled = "GpsEnabledRunningMonitor";
    }
}
