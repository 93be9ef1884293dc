/*
 * Answering side of the running-monitor exchange, mirroring IRunningMonitorRequester. Each
 * OnRequest method gets the asking requester and any arguments. Each Response method sends one
 * reply, which the requester receives through its matching OnResponse method.
 */
using Valvadex.Models.Beans;

namespace Valvadex.Ipc
{
    public interface IRunningMonitorResponser
    {
        void RegisterRunningMonitorRequestListener();
        void UnRegisterRunningMonitorRequestListener();

        /// <summary>
        /// The BLE and GPS requests carry the arguments the requester gave its Request call: a
        /// BleConnectSetting and an isOutdoor flag.
        /// </summary>
        void OnRequestRunningMonitorBleConnect(IRunningMonitorRequester requester, BleConnectSetting setting);
        void OnRequestRunningMonitorGpsInitialize(IRunningMonitorRequester requester, bool isOutdoor);
        void OnRequestRunningMonitorTtsInitialize(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorCancel(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorStart(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorRestart(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorPause(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorResume(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorFinish(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorState(IRunningMonitorRequester requester);
        void OnRequestRunningMonitorBrief(IRunningMonitorRequester requester);

        /// <summary>
        /// The Created, ConnectionLost, GpsDisabled and GpsEnabled replies take no result argument
        /// and answer no request listed here.
        /// </summary>
        void ResponseRunningMonitorCreated();
        void ResponseRunningMonitorBleConnected(CommandResult commandResult);
        void ResponseRunningMonitorGpsInitialized(CommandResult commandResult);
        void ResponseRunningMonitorTtsInitialized(CommandResult commandResult);
        void ResponseRunningMonitorCancelled(CommandResult commandResult);
        void ResponseRunningMonitorStarted(CommandResult commandResult);
        void ResponseRunningMonitorPaused(CommandResult commandResult);
        void ResponseRunningMonitorResumed(CommandResult commandResult);
        /// <summary>
        /// Finished sends a long record index, Stated a MonitorState and Briefed a Briefing,
        /// instead of a CommandResult.
        /// </summary>
        void ResponseRunningMonitorFinished(long tempRunningRecordIndex);
        void ResponseRunningMonitorStated(MonitorState state);
        void ResponseRunningMonitorBriefed(Briefing briefing);
        void ResponseRunningMonitorConnectionLost();
        void ResponseRunningMonitorGpsDisabled();
        void ResponseRunningMonitorGpsEnabled();
    }
}
