// Stand-in for Xamarin.Forms (not served here): Device, MessagingCenter, Command and the main-thread queue the host pumps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string Android = "Android";
        public const string iOS = "iOS";
        public const string UWP = "UWP";

        /// <summary>
        /// The platform is fixed at Android in this stub, unlike Xamarin.Forms, which reports the
        /// platform the app is actually running on.
        /// </summary>
        public static string RuntimePlatform => Android;

        /// <summary>
        /// The idiom is always Phone in this stub, whereas Xamarin.Forms reports the real device
        /// idiom.
        /// </summary>
        public static TargetIdiom Idiom => TargetIdiom.Phone;

        public static bool IsInvokeRequired => !MainQueue.IsMainThread;

        public static void BeginInvokeOnMainThread(Action action)
        {
            // The action only runs when the host calls MainQueue.Pump, not on a platform UI thread
            // as in Xamarin.Forms.
            MainQueue.Post(action);
        }

        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // The first tick comes one interval after the call, and every tick runs only when the
            // host pumps MainQueue.
            MainQueue.StartTimer(interval, callback);
        }

        public static void OpenUri(Uri uri)
        {
            // Nothing is opened in this stub: the URI is only recorded in OpenedUris and raised
            // through its Opened event, unlike Xamarin.Forms, which hands it to the OS.
            OpenedUris.Add(uri);
        }

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            // The sizes come from a fixed table and targetElementType is ignored, whereas
            // Xamarin.Forms asks the platform for sizes that depend on both the platform and the
            // element type.
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                default:
                    return 14;
            }
        }

        public static double GetNamedSize(NamedSize size, Element targetElement)
        {
            return GetNamedSize(size, targetElement?.GetType());
        }
    }

    public static class MessagingCenter
    {
        private sealed class Subscription
        {
            public object Subscriber;
            public string Message;
            public Type SenderType;
            public Type ArgsType;
            public object Source;
            public Action<object, object> Callback;
        }

        /// <summary>
        /// Subscriptions hold strong references to their subscribers, so a subscriber stays alive
        /// until it unsubscribes; Xamarin.Forms keeps only weak references.
        /// </summary>
        private static readonly List<Subscription> _subscriptions = new List<Subscription>();

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            Dispatch(sender, message, typeof(TSender), typeof(TArgs), args);
        }

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            Dispatch(sender, message, typeof(TSender), null, null);
        }

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
        {
            Add(subscriber, message, typeof(TSender), typeof(TArgs), source, (s, a) => callback((TSender)s, (TArgs)a));
        }

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
        {
            Add(subscriber, message, typeof(TSender), null, source, (s, a) => callback((TSender)s));
        }

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
        {
            Remove(subscriber, message, typeof(TSender), typeof(TArgs));
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            Remove(subscriber, message, typeof(TSender), null);
        }

        private static void Add(object subscriber, string message, Type senderType, Type argsType, object source, Action<object, object> callback)
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }
            lock (_subscriptions)
            {
                _subscriptions.Add(new Subscription
                {
                    Subscriber = subscriber,
                    Message = message,
                    SenderType = senderType,
                    ArgsType = argsType,
                    Source = source,
                    Callback = callback,
                });
            }
        }

        private static void Remove(object subscriber, string message, Type senderType, Type argsType)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => ReferenceEquals(s.Subscriber, subscriber) && s.Message == message && s.SenderType == senderType && s.ArgsType == argsType);
            }
        }

        private static void Dispatch(object sender, string message, Type senderType, Type argsType, object args)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            List<Subscription> matches;
            lock (_subscriptions)
            {
                matches = _subscriptions.Where(s => s.Message == message && s.SenderType == senderType && s.ArgsType == argsType
                    && (s.Source == null || ReferenceEquals(s.Source, sender))).ToList();
            }
            foreach (var subscription in matches)
            {
                bool stillSubscribed;
                lock (_subscriptions)
                {
                    stillSubscribed = _subscriptions.Contains(subscription);
                }
                if (stillSubscribed)
                {
                    subscription.Callback(sender, args);
                }
            }
        }
    }

    public class Command : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public Command(Action<object> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action execute) : this(o => execute())
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }

        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute)
        {
            _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
        }

        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute())
        {
            if (execute == null || canExecute == null)
            {
                throw new ArgumentNullException(execute == null ? nameof(execute) : nameof(canExecute));
            }
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void ChangeCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public sealed class Command<T> : Command
    {
        /// <summary>
        /// The action runs even when the parameter is not a T, getting a converted value or
        /// default(T), whereas Xamarin.Forms skips the action unless the parameter is a T or a null
        /// that T allows.
        /// </summary>
        public Command(Action<T> execute) : base(o => execute(Cast(o)))
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }

        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute(Cast(o)), o => IsValid(o) && canExecute(Cast(o)))
        {
            if (execute == null || canExecute == null)
            {
                throw new ArgumentNullException(execute == null ? nameof(execute) : nameof(canExecute));
            }
        }

        private static bool IsValid(object o)
        {
            // Values that ValueConverter can convert to T count as valid here; Xamarin.Forms
            // accepts only a T, or a null where T is a reference or Nullable type.
            return o is T || (o == null && (!typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null)) || ValueConverter.TryConvert(o, typeof(T), out _);
        }

        private static T Cast(object o)
        {
            if (o is T typed)
            {
                return typed;
            }
            return ValueConverter.TryConvert(o, typeof(T), out var converted) && converted != null ? (T)converted : default(T);
        }
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>Stand-in only: the single main-thread queue behind Device.BeginInvokeOnMainThread and Device.StartTimer; the host pumps it.</summary>
    public static class MainQueue
    {
        private sealed class Item
        {
            public DateTime Due;
            public long Order;
            public Action Action;
        }

        private static readonly List<Item> _items = new List<Item>();
        private static long _order;
        private static int _mainThreadId = -1;
        private static QueueContext _context = new QueueContext();

        public static bool IsMainThread => Thread.CurrentThread.ManagedThreadId == _mainThreadId;

        /// <summary>Makes the calling thread the main thread, with a SynchronizationContext that posts into this queue.
        /// A new install starts an empty queue; continuations of work begun before it are dropped.</summary>
        public static void Install()
        {
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;
            lock (_items)
            {
                _items.Clear();
            }
            _context = new QueueContext();
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        public static void Post(Action action)
        {
            PostAt(DateTime.UtcNow, action);
        }

        internal static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Action tick = null;
            tick = () =>
            {
                if (callback())
                {
                    PostAt(DateTime.UtcNow + interval, tick);
                }
            };
            PostAt(DateTime.UtcNow + interval, tick);
        }

        private static void PostAt(DateTime due, Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            lock (_items)
            {
                _items.Add(new Item { Due = due, Order = _order++, Action = action });
                Monitor.PulseAll(_items);
            }
        }

        /// <summary>Runs everything due now (timers by the wall clock); exceptions from the work propagate. Returns how many ran.</summary>
        public static int Pump()
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(_context);
            var count = 0;
            try
            {
                while (true)
                {
                    Item next;
                    lock (_items)
                    {
                        var now = DateTime.UtcNow;
                        next = _items.Where(i => i.Due <= now).OrderBy(i => i.Due).ThenBy(i => i.Order).FirstOrDefault();
                        if (next == null)
                        {
                            return count;
                        }
                        _items.Remove(next);
                    }
                    count++;
                    next.Action();
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Pumps until the given time has passed.</summary>
        public static void RunFor(TimeSpan duration)
        {
            var end = DateTime.UtcNow + duration;
            while (DateTime.UtcNow < end)
            {
                Pump();
                Wait(end);
            }
            Pump();
        }

        /// <summary>Pumps until the condition holds (true) or the timeout passes (false).</summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                Pump();
                if (condition())
                {
                    return true;
                }
                if (DateTime.UtcNow >= end)
                {
                    return false;
                }
                Wait(end);
            }
        }

        private static void Wait(DateTime end)
        {
            lock (_items)
            {
                var now = DateTime.UtcNow;
                var nextDue = _items.Count == 0 ? end : _items.Min(i => i.Due);
                var until = nextDue < end ? nextDue : end;
                var wait = until - now;
                if (wait > TimeSpan.Zero)
                {
                    Monitor.Wait(_items, wait > TimeSpan.FromMilliseconds(50) ? TimeSpan.FromMilliseconds(50) : wait);
                }
            }
        }

        private sealed class QueueContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                if (this == _context)
                {
                    MainQueue.Post(() => d(state));
                }
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    MainQueue.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                    if (error != null)
                    {
                        throw error;
                    }
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }

    /// <summary>Stand-in only: the URIs the app asked the OS to open (Device.OpenUri).</summary>
    public static class OpenedUris
    {
        private static readonly List<Uri> _all = new List<Uri>();

        public static event EventHandler<Uri> Opened;

        public static IReadOnlyList<Uri> All
        {
            get
            {
                lock (_all)
                {
                    return _all.ToList();
                }
            }
        }

        internal static void Add(Uri uri)
        {
            lock (_all)
            {
                _all.Add(uri);
            }
            Opened?.Invoke(null, uri);
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.CreateAttached("UseSafeArea", typeof(bool), typeof(Page), false);

        public static bool GetUseSafeArea(BindableObject element) => (bool)element.GetValue(UseSafeAreaProperty);

        public static void SetUseSafeArea(BindableObject element, bool value) => element.SetValue(UseSafeAreaProperty, value);
    }

    public static class NavigationPage
    {
        public static readonly BindableProperty PrefersLargeTitlesProperty = BindableProperty.CreateAttached("PrefersLargeTitles", typeof(bool), typeof(NavigationPage), false);

        public static bool GetPrefersLargeTitles(BindableObject element) => (bool)element.GetValue(PrefersLargeTitlesProperty);

        public static void SetPrefersLargeTitles(BindableObject element, bool value) => element.SetValue(PrefersLargeTitlesProperty, value);
    }
}
