/*
 * Turns the five navigation-request events of the INavigationPageController in _this into separate
 * observables of NavigationRequestedEventArgs. The insert-before, pop, pop-to-root, push and
 * remove requests each get their own stream. Each property builds a new observable on every read,
 * and each subscription attaches and later detaches one handler on the matching event. Because
 * every stream strips the sender, a subscriber that needs to know which kind of request arrived
 * must subscribe to the right property.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class INavigationPageControllerEvents
    {
        /// <summary>
        /// Every add and remove lambda in this class closes over this field and reads it when a
        /// subscription starts or ends.
        /// </summary>
        INavigationPageController _this;
        /// <summary>
        /// Emits one NavigationRequestedEventArgs each time InsertPageBeforeRequested is raised
        /// while subscribed.
        /// </summary>
        public IObservable<NavigationRequestedEventArgs> InsertPageBeforeRequested
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<NavigationRequestedEventArgs>, NavigationRequestedEventArgs>(x => _this.InsertPageBeforeRequested += x, x => _this.InsertPageBeforeRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// The args object is passed through as is, so any value a subscriber sets on it is the
        /// same object the raiser holds.
        /// </summary>
        public IObservable<NavigationRequestedEventArgs> PopRequested
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<NavigationRequestedEventArgs>, NavigationRequestedEventArgs>(x => _this.PopRequested += x, x => _this.PopRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// Same pattern as PopRequested but bound to PopToRootRequested, so the two streams never
        /// mix.
        /// </summary>
        public IObservable<NavigationRequestedEventArgs> PopToRootRequested
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<NavigationRequestedEventArgs>, NavigationRequestedEventArgs>(x => _this.PopToRootRequested += x, x => _this.PopToRootRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// Disposing a subscription removes only the handler that subscription added; other
        /// subscribers keep receiving push requests.
        /// </summary>
        public IObservable<NavigationRequestedEventArgs> PushRequested
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<NavigationRequestedEventArgs>, NavigationRequestedEventArgs>(x => _this.PushRequested += x, x => _this.PushRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
        /// <summary>
        /// Removal requests arrive on their own stream, separate from pop requests, even though
        /// both carry NavigationRequestedEventArgs.
        /// </summary>
        public IObservable<NavigationRequestedEventArgs> RemovePageRequested
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<NavigationRequestedEventArgs>, NavigationRequestedEventArgs>(x => _this.RemovePageRequested += x, x => _this.RemovePageRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
