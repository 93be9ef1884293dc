/*
 * Grouping choice for history: by month or as one total.
 */
namespace Valvadex.Models.History
{
    public enum HistoryGroupType
    {
        Month,
        Total
    }
}
