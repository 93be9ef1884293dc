/*
 * Turns the ModelChanged event of the ITableViewController in _this into an observable of
 * EventArgs. The handler exists only for the life of a subscription.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ITableViewControllerEvents
    {
        ITableViewController _this;
        public IObservable<EventArgs> ModelChanged
        {
            get
            {
                // Each element only signals a change; the new model must be read from the
                // controller itself.
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.ModelChanged += x, x => _this.ModelChanged -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
