/*
 * Turns the DisplayRequested event of the IOpenGlViewController in _this into an observable of
 * EventArgs. The handler is attached on subscribe and removed on dispose.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class IOpenGlViewControllerEvents
    {
        IOpenGlViewController _this;
        public IObservable<EventArgs> DisplayRequested
        {
            get
            {
                // The emitted EventArgs carries no data, so each element only signals that a
                // display was requested.
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.DisplayRequested += x, x => _this.DisplayRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
