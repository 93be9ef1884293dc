/*
 * Outcome carried by running-monitor command replies: success, invalid state, or failure.
 */
namespace Valvadex.Ipc
{
    public enum CommandResult
    {
        Success, InvalidState, Failed
    }
}
