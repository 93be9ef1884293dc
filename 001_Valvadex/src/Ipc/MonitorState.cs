/*
 * Lifecycle stages of the running monitor, sent back in state replies.
 */
namespace Valvadex.Ipc
{
    public enum MonitorState
    {
        Created,
        Ready,
        Running,
        Paused,
        ConnectionLost,
        Finishing,
        Stopped
    }
}
