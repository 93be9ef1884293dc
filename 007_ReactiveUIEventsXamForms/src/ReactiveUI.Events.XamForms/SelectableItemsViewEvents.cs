/*
 * Exposes the SelectionChanged event of the SelectableItemsView in _this as an observable of
 * SelectionChangedEventArgs.
 */
using System;
using System.Reactive.Linq;
using System.Linq;

namespace Xamarin.Forms
{
    public class SelectableItemsViewEvents : ItemsViewEvents
    {
        /// <summary>
        /// This private field is separate from the private _this in ItemsViewEvents, so the
        /// inherited ScrollToRequested reads that other field.
        /// </summary>
        SelectableItemsView _this;
        public IObservable<SelectionChangedEventArgs> SelectionChanged
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<SelectionChangedEventArgs>, SelectionChangedEventArgs>(z => _this.SelectionChanged += z, z => _this.SelectionChanged -= z)
                    .Select(z => z.EventArgs);
            }
        }
    }
}
