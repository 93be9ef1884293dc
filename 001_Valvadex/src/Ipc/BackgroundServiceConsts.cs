/*
 * String names for background-service requests (start, finish, state) and their matching replies
 * (started, finished, stated), plus an on/off state value.
 */
namespace Valvadex.Ipc
{
    public static class BackgroundServiceConsts
    {
        public const string KeyStart = "StartBackgroundService";
        public const string KeyFinish = "FinishBackgroundService";
        public const string KeyState = "StateBackgroundService";
        public const string KeyStarted = "StartedBackgroundService";
        public const string KeyFinished = "FinishedBackgroundService";
        public const string KeyStated = "StatedBackgroundService";
        

        public enum State
        {
            StateOn, StateOff
        }
    }
}
