// View models of the older generation's history card and split row, written from their callers and XAML.
using System;
using Prism.Mvvm;
using Valvadex.UIComponentsViewModels;

namespace Valvadex.Core.UserControlViewModels
{
    public class RunningHistoryCardViewModel : HistoryListItemCardViewModel
    {
    }

    /// <summary>
    /// One row of the split list. SplitIndex is 1-based (distance / 1000 + 1). BarPercentage is the
    /// bar's fill fraction, which DetailHistoryPageViewModel keeps between 0.2 and 1.0.
    /// </summary>
    public class SplitItemViewModel : BindableBase
    {
        private int _splitIndex;
        private TimeSpan _pace;
        private float _barPercentage;

        public int SplitIndex
        {
            get => _splitIndex;
            set => SetProperty(ref _splitIndex, value);
        }

        public TimeSpan Pace
        {
            get => _pace;
            set => SetProperty(ref _pace, value);
        }

        public float BarPercentage
        {
            get => _barPercentage;
            set => SetProperty(ref _barPercentage, value);
        }
    }
}
