/*
 * Reports the GPS module status and whether power saving mode is on.
 */
using Valvadex.Core.Services.Beans;

namespace Valvadex.Core.Services
{
    public interface IModuleStatusChecker
    {
        GpsModuleStatus GetGpsModuleStatus();
        bool IsPowerSavingMode();
    }
}
