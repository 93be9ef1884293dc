/*
 * Plain data for a history summary card: a start time, total distance and run count, with no
 * change notification.
 */
using System;
using Valvadex.Interface;
using Prism.Mvvm;

namespace Valvadex.UIComponentsViewModels
{
    public class HistorySummaryCardViewModel : BindableBase, IHistoryListItem
    {
        public DateTime StartDateTime { get; set; }

        public double Distance { get; set; }

        public int RunningCount { get; set; }
    }
}
