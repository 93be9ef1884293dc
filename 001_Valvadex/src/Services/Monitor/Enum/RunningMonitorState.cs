/*
 * Lists the monitor states that RunningMonitorStateExtension groups into stages, such as closing
 * or reconnecting.
 */
namespace Valvadex.Services.Monitor.Enum
{
    public enum RunningMonitorState
    {
        Initializing,
        Connecting,
        Failed,
        Ready,
        Starting,
        Running,
        Paused,
        PausedDisconnected,
        PausedReconnecting,
        Cancelling,
        Finishing,
    }
}
