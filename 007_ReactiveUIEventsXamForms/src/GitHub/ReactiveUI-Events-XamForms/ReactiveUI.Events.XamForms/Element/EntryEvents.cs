/*
 * Turns the Completed and TextChanged events of the Entry held in _this into observables that
 * carry only the event arguments. Each read of a property builds a new cold observable, and
 * nothing is attached to the Entry until something subscribes.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class EntryEvents : VisualElementEvents
    {
        Entry _this;
        public IObservable<EventArgs> Completed
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.Completed += x, x => _this.Completed -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// Every subscription adds its own handler to TextChanged and removes it on disposal, so
        /// two subscribers mean two handlers on the Entry.
        /// </summary>
        public IObservable<TextChangedEventArgs> TextChanged
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<TextChangedEventArgs>, TextChangedEventArgs>(x => _this.TextChanged += x, x => _this.TextChanged -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
