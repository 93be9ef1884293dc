/*
 * Exposes the ScrollToRequested event of the ItemsView in _this as an observable of
 * ScrollToRequestEventArgs. The handler exists only while a subscription is active.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Linq;

namespace Xamarin.Forms
{
    public class ItemsViewEvents : VisualElementEvents
    {
        ItemsView _this;
        public IObservable<ScrollToRequestEventArgs> ScrollToRequested
        {
            get
            {
                // The add lambda reads _this when subscribing, not when the property is read.
                return Observable
                    .FromEventPattern<EventHandler<ScrollToRequestEventArgs>, ScrollToRequestEventArgs>(x => _this.ScrollToRequested += x, x => _this.ScrollToRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
