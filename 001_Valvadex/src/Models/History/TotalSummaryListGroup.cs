using System.Collections.ObjectModel;
using Valvadex.Interface;
using Valvadex.UIComponentsViewModels;

namespace Valvadex.Models.History
{
    /// <summary>
    /// 전체 요약 카드의 그룹
    /// </summary>
    public class TotalSummaryListGroup : ObservableCollection<HistorySummaryCardViewModel>, IHistoryListGroup
    {
    }
}
