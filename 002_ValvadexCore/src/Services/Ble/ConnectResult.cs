/*
 * Outcome of a connect attempt: success, or one of four failure reasons.
 */
namespace Valvadex.Core.Services.Ble
{
    public enum ConnectResult
    {
        NoNearbyDevice,
        ConnectingTimeout,
        ErrorOccured,
        AdapterDisabled,
        Success
    }
}
