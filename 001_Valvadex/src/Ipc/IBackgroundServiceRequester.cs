/*
 * Requesting side of the background-service exchange. It asks for the state, a start or a finish,
 * and receives each reply through an OnResponse method that also hands back the responder.
 */
namespace Valvadex.Ipc
{
    public interface IBackgroundServiceRequester
    {
        void RegisterBackgroundServiceResponseListener();
        void UnRegisterBackgroundServiceResponseListener();

        void OnResponseBackgroundServiceState(IBackgroundServiceResponser backgroundServiceResponser, BackgroundServiceConsts.State state);
        void OnResponseBackgroundServiceStarted(IBackgroundServiceResponser backgroundServiceResponser);
        void OnResponseBackgroundServiceFinished(IBackgroundServiceResponser backgroundServiceResponser);

        void RequestBackgroundServiceState();
        void RequestBackgroundServiceStart();
        void RequestBackgroundServiceFinish();
    }
}
