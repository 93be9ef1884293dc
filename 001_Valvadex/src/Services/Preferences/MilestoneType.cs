/*
 * Milestone unit choices. Disable is an alias of None, and both are zero.
 */
namespace Valvadex.Services.Preferences
{
    /// <summary>
    /// PreferencesHelper.MilestoneType 값
    /// </summary>
    public enum MilestoneType
    {
        None = 0,
        Disable = None,
        Kilometer = 1,
        Mile = 2
    }
}
