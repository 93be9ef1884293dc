/*
 * Exposes the BackButtonPressed event of the IMasterDetailPageController in _this as an observable
 * of BackButtonPressedEventArgs. The args object reaches the subscriber unchanged, so code that
 * sets values on it acts on the object the raiser sees.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class IMasterDetailPageControllerEvents
    {
        IMasterDetailPageController _this;
        public IObservable<BackButtonPressedEventArgs> BackButtonPressed
        {
            get
            {
                // Nothing is attached to the controller until the first subscription.
                return Observable
                    .FromEventPattern<EventHandler<BackButtonPressedEventArgs>, BackButtonPressedEventArgs>(x => _this.BackButtonPressed += x, x => _this.BackButtonPressed -= x)
                    .Select(x => x.EventArgs);
            }
        }
    }
}
