/*
 * Result passed with a running monitor reply to a command.
 */
namespace Valvadex.Core.Ipc
{
    public enum CommandResult
    {
        Success, InvalidState, Failed
    }
}
