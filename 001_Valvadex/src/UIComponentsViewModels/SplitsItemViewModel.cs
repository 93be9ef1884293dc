/*
 * Bindable row for one split, holding its order, pace and ratio; each property raises a change
 * notification when set to a different value.
 */
using System;
using Prism.Mvvm;

namespace Valvadex.UIComponentsViewModels
{
    public class SplitsItemViewModel : BindableBase
    {
        private int _order;
        private TimeSpan _pace;
        private float _ratio;

        public int Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }

        public TimeSpan Pace
        {
            get => _pace;
            set => SetProperty(ref _pace, value);
        }

        public float Ratio
        {
            get => _ratio;
            set => SetProperty(ref _ratio, value);
        }
    }
}
