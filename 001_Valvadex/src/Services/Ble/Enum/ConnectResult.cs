/*
 * Values ConnectedEvent in IBleDeviceConnection carries to report how a connect attempt ended.
 */
namespace Valvadex.Services.Ble.Enum
{
    public enum ConnectResult
    {
        NoNearbyDevice,
        ConnectingTimeout,
        ErrorOccured,
        AdapterDisabled,
        Success,
        DeviceConnectionFailed,
    }
}
