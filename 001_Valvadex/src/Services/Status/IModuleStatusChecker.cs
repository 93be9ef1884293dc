/*
 * Reports GPS availability as one of five GpsModuleStatus values, and whether power-saving mode is
 * on, both synchronously.
 */
namespace Valvadex.Services.Status
{
    public enum GpsModuleStatus
    {
        NoFeature,
        NoPermission,
        Disabled,
        Initializing,
        Available,
    }

    public interface IModuleStatusChecker
    {
        GpsModuleStatus GetGpsModuleStatus();
        bool IsPowerSavingMode();
    }
}
