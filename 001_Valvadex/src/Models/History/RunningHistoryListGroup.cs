using System.Collections.ObjectModel;
using Valvadex.Interface;
using Valvadex.UIComponentsViewModels;

namespace Valvadex.Models.History
{
    /// <summary>
    /// 러닝 기록 카드의 그룹
    /// </summary>
    public class RunningHistoryListGroup : ObservableCollection<HistoryListItemCardViewModel>, IHistoryListGroup
    {
    }
}
