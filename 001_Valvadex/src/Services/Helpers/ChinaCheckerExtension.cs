/*
 * Decides whether China mode applies and stores the result in preferences.
 */
using System.Globalization;
using Valvadex.Services.Preferences;

namespace Valvadex.Services.Helpers
{
    public static class ChinaCheckerExtension
    {
        /// <summary>
        /// 지역이 중국이거나 중국 서버를 쓰면 PreferencesHelper.IsChina를 켠다
        /// </summary>
        public static bool IsChinaChecker()
        {
            // A region stored in preferences takes precedence over the device's current region.
            var regionInfo = PreferencesHelper.RegionInfo ?? RegionInfo.CurrentRegion;
            // The region code CN or a hosting region of "cn" turns the flag on. In any other case
            // it is written as false.
            PreferencesHelper.IsChina = regionInfo.TwoLetterISORegionName == "CN" || PreferencesHelper.HostingRegion == "cn";
            return PreferencesHelper.IsChina;
        }
    }
}
