/*
 * Generic holder that pairs a value of type T with two display strings for pickers.
 */
using System.ComponentModel;

namespace Valvadex.UIComponentsViewModels
{
    public class PickerItem<T>
    {
        public T Value { get; set; }

        public string PickerDisplayName { get; set; }

        public string DisplayName { get; set; }
    }
}
