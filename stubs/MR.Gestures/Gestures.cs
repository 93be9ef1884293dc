// Stand-in for MR.Gestures (not served here): Forms views that raise the tap and down/up gestures the apps handle.
// Nothing touches the screen here: the host raises a gesture with SendTapped/SendDown/SendUp.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace MR.Gestures
{
    /// <summary>
    /// Carries no data in this stub; the real TapEventArgs reports the touches and the tap count.
    /// </summary>
    public class TapEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Empty here; the real DownUpEventArgs carries the touches.
    /// </summary>
    public class DownUpEventArgs : EventArgs
    {
    }

    internal static class GestureProperties
    {
        public static BindableProperty Command(Type owner)
        {
            return BindableProperty.Create("TappedCommand", typeof(ICommand), owner, null);
        }

        public static BindableProperty Parameter(Type owner)
        {
            return BindableProperty.Create("TappedCommandParameter", typeof(object), owner, null);
        }

        /// <summary>
        /// Raises Tapped first, then runs the command with the stored parameter only when
        /// CanExecute allows; it is reached only through SendTapped, never by a real touch.
        /// </summary>
        public static void Tap(BindableObject view, EventHandler<TapEventArgs> tapped, BindableProperty command, BindableProperty parameter)
        {
            tapped?.Invoke(view, new TapEventArgs());
            var c = (ICommand)view.GetValue(command);
            var p = view.GetValue(parameter);
            if (c != null && c.CanExecute(p))
            {
                c.Execute(p);
            }
        }
    }

    public class Image : Xamarin.Forms.Image
    {
        public static readonly BindableProperty TappedCommandProperty = GestureProperties.Command(typeof(Image));

        public static readonly BindableProperty TappedCommandParameterProperty = GestureProperties.Parameter(typeof(Image));

        public event EventHandler<DownUpEventArgs> Down;

        public event EventHandler<DownUpEventArgs> Up;

        public event EventHandler<TapEventArgs> Tapped;

        public ICommand TappedCommand
        {
            get { return (ICommand)GetValue(TappedCommandProperty); }
            set { SetValue(TappedCommandProperty, value); }
        }

        public object TappedCommandParameter
        {
            get { return GetValue(TappedCommandParameterProperty); }
            set { SetValue(TappedCommandParameterProperty, value); }
        }

        public void SendDown()
        {
            Down?.Invoke(this, new DownUpEventArgs());
        }

        public void SendUp()
        {
            Up?.Invoke(this, new DownUpEventArgs());
        }

        public void SendTapped()
        {
            GestureProperties.Tap(this, Tapped, TappedCommandProperty, TappedCommandParameterProperty);
        }
    }

    public class Grid : Xamarin.Forms.Grid
    {
        public static readonly BindableProperty TappedCommandProperty = GestureProperties.Command(typeof(Grid));

        public static readonly BindableProperty TappedCommandParameterProperty = GestureProperties.Parameter(typeof(Grid));

        public event EventHandler<DownUpEventArgs> Down;

        public event EventHandler<DownUpEventArgs> Up;

        public event EventHandler<TapEventArgs> Tapped;

        public ICommand TappedCommand
        {
            get { return (ICommand)GetValue(TappedCommandProperty); }
            set { SetValue(TappedCommandProperty, value); }
        }

        public object TappedCommandParameter
        {
            get { return GetValue(TappedCommandParameterProperty); }
            set { SetValue(TappedCommandParameterProperty, value); }
        }

        public void SendDown()
        {
            Down?.Invoke(this, new DownUpEventArgs());
        }

        public void SendUp()
        {
            Up?.Invoke(this, new DownUpEventArgs());
        }

        public void SendTapped()
        {
            GestureProperties.Tap(this, Tapped, TappedCommandProperty, TappedCommandParameterProperty);
        }
    }

    public class StackLayout : Xamarin.Forms.StackLayout
    {
        public static readonly BindableProperty TappedCommandProperty = GestureProperties.Command(typeof(StackLayout));

        public static readonly BindableProperty TappedCommandParameterProperty = GestureProperties.Parameter(typeof(StackLayout));

        public event EventHandler<DownUpEventArgs> Down;

        public event EventHandler<DownUpEventArgs> Up;

        public event EventHandler<TapEventArgs> Tapped;

        public ICommand TappedCommand
        {
            get { return (ICommand)GetValue(TappedCommandProperty); }
            set { SetValue(TappedCommandProperty, value); }
        }

        public object TappedCommandParameter
        {
            get { return GetValue(TappedCommandParameterProperty); }
            set { SetValue(TappedCommandParameterProperty, value); }
        }

        public void SendDown()
        {
            Down?.Invoke(this, new DownUpEventArgs());
        }

        public void SendUp()
        {
            Up?.Invoke(this, new DownUpEventArgs());
        }

        public void SendTapped()
        {
            GestureProperties.Tap(this, Tapped, TappedCommandProperty, TappedCommandParameterProperty);
        }
    }
}
