/*
 * States of the location monitor, keeping NotUsed apart from Failed.
 */
namespace Valvadex.Services.Monitor.Enum
{
    public enum LocationMonitorState
    {
        NotUsed,
        Failed,
        Initializing,
        Ready,
    }
}
