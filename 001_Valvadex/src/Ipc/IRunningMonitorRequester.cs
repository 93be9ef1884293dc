/*
 * Requesting side of the running-monitor exchange. Request methods ask the monitor to connect BLE,
 * initialize GPS or TTS, cancel, start, restart, pause, resume, finish, report its state or give a
 * briefing. OnResponse methods receive the answers together with the responder that sent them, and
 * command replies carry a CommandResult.
 */
using Valvadex.Models.Beans;

namespace Valvadex.Ipc
{
    public interface IRunningMonitorRequester
    {
        void RegisterRunningMonitorResponseListener();
        void UnRegisterRunningMonitorResponseListener();

        /// <summary>
        /// Created, ConnectionLost and the two GPS availability callbacks have no matching request
        /// in this interface.
        /// </summary>
        void OnResponseRunningMonitorCreated(IRunningMonitorResponser responser);
        void OnResponseRunningMonitorBleConnected(IRunningMonitorResponser responser, CommandResult commandResult);
        void OnResponseRunningMonitorGpsInitialized(IRunningMonitorResponser responser, CommandResult commandResult);
        void OnResponseRunningMonitorTtsInitialized(IRunningMonitorResponser responser, CommandResult commandResult);
        void OnResponseRunningMonitorCancelled(IRunningMonitorResponser responser, CommandResult commandResult);
        void OnResponseRunningMonitorStarted(IRunningMonitorResponser responser, CommandResult commandResult);
        void OnResponseRunningMonitorPaused(IRunningMonitorResponser responser, CommandResult commandResult);
        void OnResponseRunningMonitorResumed(IRunningMonitorResponser responser, CommandResult commandResult);
        /// <summary>
        /// Finish is answered with a long record index instead of a CommandResult.
        /// </summary>
        void OnResponseRunningMonitorFinished(IRunningMonitorResponser responser, long tempRunningRecordIndex);
        /// <summary>
        /// State and brief requests are answered with a MonitorState and a Briefing object
        /// respectively.
        /// </summary>
        void OnResponseRunningMonitorStated(IRunningMonitorResponser responser, MonitorState state);
        void OnResponseRunningMonitorBriefed(IRunningMonitorResponser responser, Briefing breifing);
        void OnResponseRunningMonitorConnectionLost(IRunningMonitorResponser responser);
        void OnResponseRunningMonitorGpsDiabled(IRunningMonitorResponser responser);
        void OnResponseRunningMonitorGpsEnabled(IRunningMonitorResponser responer);

        void RequestRunningMonitorBleConnect(BleConnectSetting setting);
        void RequestRunningMonitorGpsInitialize(bool isOutdoor);
        void RequestRunningMonitorTtsInitialize();
        void RequestRunningMonitorCancel();
        void RequestRunningMonitorStart();
        /// <summary>
        /// Restart has no reply callback of its own in this interface.
        /// </summary>
        void RequestRunningMonitorRestart();
        void RequestRunningMonitorPause();
        void RequestRunningMonitorResume();
        void RequestRunningMonitorFinish();
        void RequestRunningMonitorState();
        void RequestRunningMonitorBrief();
    }
}
