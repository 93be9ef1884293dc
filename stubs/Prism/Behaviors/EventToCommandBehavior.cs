// Stand-in for Prism.Behaviors.EventToCommandBehavior (Prism.Forms 7.x, not served here): runs a command when a named event fires.
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prism.Behaviors
{
    /// <summary>
    /// Attaches only to a VisualElement; Prism's behavior can attach to any BindableObject.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), propertyChanged: OnEventNameChanged);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsConverterProperty =
            BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        private VisualElement _associatedObject;
        private EventInfo _eventInfo;
        private Delegate _handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IValueConverter EventArgsConverter
        {
            get => (IValueConverter)GetValue(EventArgsConverterProperty);
            set => SetValue(EventArgsConverterProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            Subscribe(EventName);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            Unsubscribe();
            bindable.BindingContextChanged -= OnBindingContextChanged;
            _associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventToCommandBehavior)bindable;
            if (behavior._associatedObject != null)
            {
                behavior.Unsubscribe();
                behavior.Subscribe((string)newValue);
            }
        }

        /// <summary>Attaches to the named event by reflection, whatever its handler type.</summary>
        private void Subscribe(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                return;
            }

            _eventInfo = _associatedObject.GetType().GetRuntimeEvent(eventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: {_associatedObject.GetType().Name} has no event named \"{eventName}\".");
            var invoke = typeof(EventToCommandBehavior).GetMethod(nameof(OnEventRaised), BindingFlags.NonPublic | BindingFlags.Instance);
            _handler = invoke.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(_associatedObject, _handler);
        }

        private void Unsubscribe()
        {
            _eventInfo?.RemoveEventHandler(_associatedObject, _handler);
            _eventInfo = null;
            _handler = null;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _associatedObject?.BindingContext;
        }

        private void OnEventRaised(object sender, EventArgs eventArgs)
        {
            var command = Command;
            if (command == null)
            {
                return;
            }

            // The converter gets a null parameter. There is no EventArgsConverterParameter or
            // EventArgsParameterPath as in Prism, so the value comes only from CommandParameter,
            // the converter or the raw event arguments.
            var parameter = CommandParameter ?? (EventArgsConverter == null
                ? eventArgs
                : EventArgsConverter.Convert(eventArgs, typeof(object), null, System.Globalization.CultureInfo.CurrentUICulture));
            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
