/*
 * Bindable tutorial list item exposing an index that raises a change notification only when its
 * value actually changes.
 */
using System;
using Prism.Mvvm;

namespace Valvadex.UIComponentsViewModels
{
    public class TutorialListItemViewModel : BindableBase
    {
        private int _index;

        public int Index
        {
            get => _index;
            set
            {
                if(_index == value) return;
                SetProperty(ref _index, value);
            }
        }
    }
}
