/*
 * Answering side of the background-service exchange. Each OnRequest method receives the requester
 * that asked, and the Response methods send the state, started or finished replies back.
 */
namespace Valvadex.Ipc
{
    public interface IBackgroundServiceResponser
    {
        void RegisterBackgroundServiceRequestListener();
        void UnRegisterBackgroundServiceRequestListener();

        void OnRequestBackgroundServiceState(IBackgroundServiceRequester backgroundServiceRequester);
        void OnRequestBackgroundServiceStart(IBackgroundServiceRequester backgroundServiceRequester);
        void OnRequestBackgroundServiceFinish(IBackgroundServiceRequester backgroundServiceRequester);

        void ResponseBackgroundServiceState();
        void ResponseBackgroundServiceStarted();
        void ResponseBackgroundServiceFinished();
    }
}
