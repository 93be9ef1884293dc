/*
 * Values DisconnectedEvent carries to tell why a BLE link ended.
 */
namespace Valvadex.Services.Ble.Enum
{
    public enum DisconnectResult
    {
        Explicit,
        FromRemote,
        ErrorOccured,
    }
}
