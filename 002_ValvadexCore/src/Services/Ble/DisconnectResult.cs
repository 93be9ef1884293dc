/*
 * Why a connection ended: an explicit request, the remote side, or an error.
 */
namespace Valvadex.Core.Services.Ble
{
    public enum DisconnectResult
    {
        Explicit, FromRemote, ErrorOccured
    }
}
