/*
 * Exposes the LayoutChanged event of the ILayout in _this as an observable of EventArgs. The
 * handler lives only as long as a subscription.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ILayoutEvents
    {
        ILayout _this;
        public IObservable<EventArgs> LayoutChanged
        {
            get
            {
                // The sender is dropped by the Select, so subscribers cannot tell which layout
                // raised the event.
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.LayoutChanged += x, x => _this.LayoutChanged -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
