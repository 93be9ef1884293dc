/*
 * Turns the four child and descendant events of the Element in _this into observables of
 * ElementEventArgs. ChildAdded and ChildRemoved cover direct children, while DescendantAdded and
 * DescendantRemoved are separate events on the same element. Every property read yields a new cold
 * observable that attaches its handler only when subscribed.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Linq;

namespace Xamarin.Forms
{
    public class ElementEvents : BindableObjectEvents
    {
        /// <summary>
        /// This private field is read inside each add and remove lambda, so its value at subscribe
        /// and dispose time decides which element is hooked.
        /// </summary>
        Element _this;

        /// <summary>
        /// The sender is dropped, so the emitted ElementEventArgs is the only information about
        /// which child was added.
        /// </summary>
        public IObservable<ElementEventArgs> ChildAdded
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<ElementEventArgs>, ElementEventArgs>(x => _this.ChildAdded += x, x => _this.ChildAdded -= x)
                    .Select(x => x.EventArgs);
            }
        }
        public IObservable<ElementEventArgs> ChildRemoved
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<ElementEventArgs>, ElementEventArgs>(x => _this.ChildRemoved += x, x => _this.ChildRemoved -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// A subscriber here and one on ChildAdded attach separate handlers to separate events, and
        /// each is removed independently on disposal.
        /// </summary>
        public IObservable<ElementEventArgs> DescendantAdded
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<ElementEventArgs>, ElementEventArgs>(x => _this.DescendantAdded += x, x => _this.DescendantAdded -= x)
                    .Select(x => x.EventArgs);
            }
        }
        public IObservable<ElementEventArgs> DescendantRemoved
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<ElementEventArgs>, ElementEventArgs>(x => _this.DescendantRemoved += x, x => _this.DescendantRemoved -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
