/*
 * Supplies a fixed list of seven split rows so a splits view can be shown without recorded data.
 */
using System;
using System.Collections.ObjectModel;
using Valvadex.UIComponentsViewModels;
using Prism.Mvvm;

namespace Valvadex.ViewModels.Tests
{
    public class SplitsTestPageViewModel : BindableBase
    {
        /// <summary>
        /// Replacing the whole collection raises PropertyChanged; adding or removing rows is
        /// reported by the collection itself.
        /// </summary>
        private ObservableCollection<SplitsItemViewModel> _splitItemsSource;
        public ObservableCollection<SplitsItemViewModel> SplitItemsSource
        {
            get => _splitItemsSource;
            set => SetProperty(ref _splitItemsSource, value);
        }

        public SplitsTestPageViewModel()
        {
            // Rows are numbered 1 to 7 in list order. Pace is built from seconds: 244 s is 4 min 4
            // s, and 554 s is 9 min 14 s. Ratio values lie between 0.555 and 0.999 and do not
            // track Pace: row 5, the fastest at 123 s, has the largest ratio, while row 7, the
            // slowest, has 0.788.
            SplitItemsSource = new ObservableCollection<SplitsItemViewModel>()
            {
                new SplitsItemViewModel()
                {
                    Order = 1,
                    Pace = TimeSpan.FromSeconds(244),
                    Ratio = 0.888f
                },
                new SplitsItemViewModel()
                {
                    Order = 2,
                    Pace = TimeSpan.FromSeconds(255),
                    Ratio = 0.9f
                },
                new SplitsItemViewModel()
                {
                    Order = 3,
                    Pace = TimeSpan.FromSeconds(321),
                    Ratio = 0.666f
                },
                new SplitsItemViewModel()
                {
                    Order = 4,
                    Pace = TimeSpan.FromSeconds(412),
                    Ratio = 0.555f
                },
                new SplitsItemViewModel()
                {
                    Order = 5,
                    Pace = TimeSpan.FromSeconds(123),
                    Ratio = 0.999f
                },
                new SplitsItemViewModel()
                {
                    Order = 6,
                    Pace = TimeSpan.FromSeconds(234),
                    Ratio = 0.567f
                },
                new SplitsItemViewModel()
                {
                    Order = 7,
                    Pace = TimeSpan.FromSeconds(554),
                    Ratio = 0.788f
                }
            };
        }
    }
}
