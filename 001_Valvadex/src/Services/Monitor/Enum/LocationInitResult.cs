/*
 * Outcomes of initializing location monitoring: Success or one of three reasons it stopped.
 */
namespace Valvadex.Services.Monitor.Enum
{
    public enum LocationInitResult
    {
        Success,
        ModuleDisabled,
        Timeout,
        NoPermission,
    }
}
