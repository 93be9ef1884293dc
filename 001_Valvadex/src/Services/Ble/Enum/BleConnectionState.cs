/*
 * Names the four states of a BLE link, two of them transitional.
 */
namespace Valvadex.Services.Ble.Enum
{
    public enum BleConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
    }
}
