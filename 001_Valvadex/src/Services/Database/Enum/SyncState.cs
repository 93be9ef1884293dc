/*
 * Names the phases of a database synchronization, from idle to completed or cancelled.
 */
namespace Valvadex.Services.Database.Enum
{
    public enum SyncState
    {
        Idle,
        Synchronizing,
        Completed,
        Cancelled,
    }
}
