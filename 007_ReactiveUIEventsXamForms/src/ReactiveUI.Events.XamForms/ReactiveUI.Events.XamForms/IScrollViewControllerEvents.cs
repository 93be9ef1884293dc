/*
 * Exposes the ScrollToRequested event of the IScrollViewController in _this as an observable of
 * ScrollToRequestedEventArgs. Each subscription adds its own handler.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class IScrollViewControllerEvents
    {
        IScrollViewController _this;
        public IObservable<ScrollToRequestedEventArgs> ScrollToRequested
        {
            get
            {
                // Disposing a subscription detaches only that subscription's handler, leaving any
                // others in place.
                return Observable
                    .FromEventPattern<EventHandler<ScrollToRequestedEventArgs>, ScrollToRequestedEventArgs>(x => _this.ScrollToRequested += x, x => _this.ScrollToRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
