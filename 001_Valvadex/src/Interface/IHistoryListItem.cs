/*
 * Common shape for history entries: a start time and a distance.
 */
using System;
namespace Valvadex.Interface
{
    public interface IHistoryListItem
    {
        DateTime StartDateTime { get; set; }
        double Distance { get; set; }
    }
}
