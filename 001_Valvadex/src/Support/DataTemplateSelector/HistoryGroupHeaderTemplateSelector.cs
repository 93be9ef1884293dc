/*
 * Three template selectors pick list templates for the history lists by the runtime type of each
 * bound item. The group-header selector tells total groups from other groups and returns null for
 * anything it does not recognise. The header and item selectors instead fall back to the
 * running-history template for unknown items, including null. Each template is assigned from
 * outside through its property.
 */
using System;
using Valvadex.Models;
using Valvadex.Models.History;
using Valvadex.UIComponentsViewModels;
using Xamarin.Forms;

namespace Valvadex.Support.DataTemplateSelector
{
    public class HistoryGroupHeaderTemplateSelector : Xamarin.Forms.DataTemplateSelector
    {
        public  DataTemplate TotalTemplate { get; set; }
        public  DataTemplate MonthTemplate { get; set; }
        public DataTemplate RecordTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // A null item gets no template here, unlike the two selectors below.
            if (item == null) return null;

            if (item is HistoryGroup historyGroup)
            {
                // Any group type other than Total, not only a month, gets MonthTemplate.
                return historyGroup.Type == HistoryGroupType.Total ? TotalTemplate : MonthTemplate;
            }
            
            if (item is HistoryListItemCardViewModel)
            {
                return RecordTemplate;
            }

            return null;
        }
    }
    
    public class ListHeaderTemplateSelector : Xamarin.Forms.DataTemplateSelector
    {
        public  DataTemplate TotalSummaryHeaderTemplate { get; set; }
        public  DataTemplate RunningHistoryGroupHeaderTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Cases are matched top to bottom by runtime type; null matches neither type pattern
            // and lands in default.
            switch (item)
            {
                case RunningHistoryListGroup:
                    return RunningHistoryGroupHeaderTemplate;
                case TotalSummaryListGroup:
                    return TotalSummaryHeaderTemplate;
                default:
                    return RunningHistoryGroupHeaderTemplate;
            }
        }
    }
    
    public class ListItemTemplateSelector : Xamarin.Forms.DataTemplateSelector
    {
        public  DataTemplate TotalSummaryCardTemplate { get; set; }
        public  DataTemplate RunningHistoryCardTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // As in the header selector, an unmatched or null item gets the running-history card
            // template, not null.
            switch (item)
            {
                case HistoryListItemCardViewModel:
                   return RunningHistoryCardTemplate;
                case HistorySummaryCardViewModel:
                    return TotalSummaryCardTemplate;
                default:
                    return RunningHistoryCardTemplate;
            }
        }
    }
}
