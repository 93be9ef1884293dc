/*
 * Two-valued outcome carried by StartEvent on a device connection.
 */
namespace Valvadex.Core.Services.Ble
{
    public enum StartResult
    {
        Success, Failed
    }
}
