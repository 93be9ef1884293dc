/*
 * Holds the history list's sections: a fixed total section at index 0, then month groups from
 * newest to oldest, each with its cards newest first. Record changes go through these methods,
 * which remove emptied month groups and refresh the summary of each touched group. Each method
 * ends by recomputing the total section from the month groups' cached totals.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valvadex.UIComponentsViewModels;

namespace Valvadex.Models.History
{
    /// <summary>
    /// 히스토리 목록, 첫 그룹은 전체 요약이고 그 뒤로 최근 달부터 월별 그룹이 온다
    /// </summary>
    public class HistoryGroupCollection : ObservableCollection<HistoryGroup>
    {
        /// <summary>
        /// The total group never holds cards. The reference comparisons with it below are what keep
        /// it out of record handling and removal.
        /// </summary>
        private readonly HistoryGroup _totalGroup = new HistoryGroup(HistoryGroupType.Total, DateTime.MinValue);

        public HistoryGroupCollection()
        {
            Add(_totalGroup);
        }

        public void ClearRecords()
        {
            // ToList copies the groups first, because removing from an ObservableCollection while
            // enumerating it throws.
            foreach (var group in this.Where(group => group != _totalGroup).ToList())
            {
                Remove(group);
            }

            UpdateTotal();
        }

        public void RemoveRecord(long localIndex)
        {
            foreach (var group in this.Where(group => group != _totalGroup).ToList())
            {
                foreach (var item in group.Where(item => item.RunningRecordIndex == localIndex).ToList())
                {
                    group.Remove(item);
                }

                group.UpdateSummary();
                // Emptied months are dropped so no header is left without cards.
                if (group.Count == 0) Remove(group);
            }

            UpdateTotal();
        }

        public void AddOrUpdateRecord(HistoryListItemCardViewModel item)
        {
            // Removing first turns an update into remove-then-insert. A card whose start time
            // changed therefore moves to its new month and position.
            RemoveRecord(item.RunningRecordIndex);

            // Groups are keyed by the first day of the run's start month.
            var groupTime = new DateTime(item.StartDateTime.Year, item.StartDateTime.Month, 1);
            var group = this.FirstOrDefault(g => g != _totalGroup && g.GroupTime == groupTime);
            if (group == null)
            {
                group = new HistoryGroup(HistoryGroupType.Month, groupTime);
                // The search starts after the total group and skips newer months. For example, a
                // March group lands between April and February.
                var groupPosition = 1;
                while (groupPosition < Count && this[groupPosition].GroupTime > groupTime) groupPosition++;
                Insert(groupPosition, group);
            }

            // Cards with later start times stay ahead. A card with an equal start time goes before
            // the existing ones.
            var position = 0;
            while (position < group.Count && group[position].StartDateTime > item.StartDateTime) position++;
            group.Insert(position, item);
            group.UpdateSummary();
            UpdateTotal();
        }

        private void UpdateTotal()
        {
            var groups = this.Where(group => group != _totalGroup).ToList();
            // This sums each month group's cached totals, so each group's UpdateSummary must
            // already have run.
            _totalGroup.TotalCount = groups.Sum(group => group.TotalCount);
            _totalGroup.TotalDistance = groups.Sum(group => group.TotalDistance);
        }
    }
}
