/*
 * Values INordicDfuHandler.StateEvent reports while a firmware update started by StartDfuUpdate
 * runs.
 */
namespace Valvadex.Services.Ble.Enum
{
    public enum NordicDfuState
    {
        Connecting,
        Starting,
        EnablingDfu,
        Uploading,
        Validating,
        Disconnecting,
        Completed,
        Aborted
    }
}
