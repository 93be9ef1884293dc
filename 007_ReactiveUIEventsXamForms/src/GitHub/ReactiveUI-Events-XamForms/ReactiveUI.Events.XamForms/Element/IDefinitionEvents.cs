/*
 * Exposes the SizeChanged event of the IDefinition in _this as an observable of bare EventArgs.
 * The handler is attached on subscribe and detached on dispose.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class IDefinitionEvents
    {
        IDefinition _this;
        public IObservable<EventArgs> SizeChanged
        {
            get
            {
                // The add lambda reads _this at subscription time, not when the property is read.
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.SizeChanged += x, x => _this.SizeChanged -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
