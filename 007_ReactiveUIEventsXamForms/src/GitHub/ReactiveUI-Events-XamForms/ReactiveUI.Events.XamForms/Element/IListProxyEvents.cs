/*
 * Turns the CollectionChanged event of the IListProxy in _this into an observable of
 * NotifyCollectionChangedEventArgs. The handler is attached per subscription and detached when
 * that subscription is disposed.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class IListProxyEvents
    {
        IListProxy _this;
        public IObservable<NotifyCollectionChangedEventArgs> CollectionChanged
        {
            get
            {
                // NotifyCollectionChangedEventHandler is the delegate type Rx builds here, since
                // the event does not use a generic EventHandler.
                return Observable
                    .FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(x => _this.CollectionChanged += x, x => _this.CollectionChanged -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
