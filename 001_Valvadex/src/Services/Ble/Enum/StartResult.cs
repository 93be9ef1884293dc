/*
 * Value type of IBleDeviceConnection.StartEvent, reporting how a start request turned out.
 */
namespace Valvadex.Services.Ble.Enum
{
    public enum StartResult
    {
        Success,
        Failed,
        DeviceConnectionFailed,
    }
}
