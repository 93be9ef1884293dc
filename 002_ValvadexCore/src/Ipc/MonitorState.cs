/*
 * Stages of the running monitor, reported through state replies.
 */
namespace Valvadex.Core.Ipc
{
    public enum MonitorState
    {
        Created,
        Ready,
        Running,
        Paused,
        ConnectionLost,
        Finishing
    }
}
