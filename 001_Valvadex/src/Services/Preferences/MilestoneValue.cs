namespace Valvadex.Services.Preferences
{
    /// <summary>
    /// PreferencesHelper.MilestoneValue 값, 0/1 km 단위, 2/3 mile 단위
    /// </summary>
    public enum MilestoneValue
    {
        /// <summary>
        /// 0 and 1 are the plain variants; 2 and 3 add live coaching.
        /// </summary>
        HalfUnit = 0,
        OneUnit = 1,
        HalfUnitLiveCoaching = 2,
        OneUnitLiveCoaching = 3
    }
}
