/*
 * Exposes the ListProxyChanged event of the ISearchHandlerController in _this as an observable of
 * ListProxyChangedEventArgs. The handler is attached on subscribe and removed on dispose.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ISearchHandlerControllerEvents
    {
        ISearchHandlerController _this;
        public IObservable<ListProxyChangedEventArgs> ListProxyChanged
        {
            get
            {
                // Only the event arguments reach subscribers; the sender is discarded by the
                // Select.
                return Observable
                    .FromEventPattern<EventHandler<ListProxyChangedEventArgs>, ListProxyChangedEventArgs>(x => _this.ListProxyChanged += x, x => _this.ListProxyChanged -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
