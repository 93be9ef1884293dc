/*
 * Exposes the BatchCommitted and FocusChangeRequested events of the IVisualElementController in
 * _this as observables of their argument types. The two streams are independent, and each
 * subscription attaches one handler to its own event and removes it on disposal.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class IVisualElementControllerEvents
    {
        IVisualElementController _this;
        /// <summary>
        /// The element carried in EventArg of VisualElement is the only way a subscriber learns
        /// which element committed, because the sender is dropped.
        /// </summary>
        public IObservable<EventArg<VisualElement>> BatchCommitted
        {
            get
            {
                return Observable
                    .FromEventPattern<EventHandler<EventArg<VisualElement>>, EventArg<VisualElement>>(x => _this.BatchCommitted += x, x => _this.BatchCommitted -= x)
                    .Select(x => x.EventArgs);
            }
        }
        public IObservable<VisualElement.FocusRequestArgs> FocusChangeRequested
        {
            get
            {
                // The FocusRequestArgs object is passed through unchanged, so values a subscriber
                // sets on it land on the object the raiser holds.
                return Observable
                    .FromEventPattern<EventHandler<VisualElement.FocusRequestArgs>, VisualElement.FocusRequestArgs>(x => _this.FocusChangeRequested += x, x => _this.FocusChangeRequested -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
