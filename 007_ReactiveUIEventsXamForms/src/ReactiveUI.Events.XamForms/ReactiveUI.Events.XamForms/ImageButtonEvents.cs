/*
 * Turns the Clicked, Pressed and Released events of the ImageButton in _this into three
 * observables of EventArgs. Each property read gives a new cold observable, and nothing is
 * attached to the button until a subscription starts. Because all three emit bare EventArgs, a
 * subscriber tells them apart only by which property it subscribed to.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ImageButtonEvents : VisualElementEvents
    {
        ImageButton _this;
        public IObservable<EventArgs> Clicked
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.Clicked += x, x => _this.Clicked -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// Pressed and Released are separate streams, so pairing a press with its release is left
        /// to the subscriber.
        /// </summary>
        public IObservable<EventArgs> Pressed
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.Pressed += x, x => _this.Pressed -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// Disposing this subscription removes only its own Released handler.
        /// </summary>
        public IObservable<EventArgs> Released
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler, EventArgs>(x => _this.Released += x, x => _this.Released -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
