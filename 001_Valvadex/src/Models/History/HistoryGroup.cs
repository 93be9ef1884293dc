/*
 * One section of the history list, holding the cards of one month or serving as the overall
 * summary section. It caches totals that header bindings can observe. The totals do not follow
 * item changes on their own, so UpdateSummary has to be called after the items change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Valvadex.UIComponentsViewModels;

namespace Valvadex.Models.History
{
    /// <summary>
    /// 히스토리 목록의 그룹 (월별 러닝 기록, 또는 전체 요약)
    /// </summary>
    public class HistoryGroup : ObservableCollection<HistoryListItemCardViewModel>
    {
        private int _totalCount;
        private double _totalDistance;

        public HistoryGroupType Type { get; }

        /// <summary>
        /// 그룹의 연, 월
        /// </summary>
        public DateTime GroupTime { get; }

        public int TotalCount
        {
            get => _totalCount;
            set
            {
                _totalCount = value;
                // ObservableCollection's protected OnPropertyChanged raises PropertyChanged so
                // header bindings refresh. It is raised even when the value does not change.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TotalCount)));
            }
        }

        public double TotalDistance
        {
            get => _totalDistance;
            set
            {
                _totalDistance = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TotalDistance)));
            }
        }

        public HistoryGroup(HistoryGroupType type, DateTime groupTime)
        {
            Type = type;
            GroupTime = groupTime;
        }

        public void UpdateSummary()
        {
            TotalCount = Count;
            // Sums each card's Distance. An empty group yields a count of 0 and a distance of 0.
            TotalDistance = this.Sum(item => item.Distance);
        }
    }
}
