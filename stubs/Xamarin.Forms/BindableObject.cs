// Stand-in for Xamarin.Forms (not served here): bindable objects, bindable properties and their values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime,
    }

    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);

        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);

        public delegate object CoerceValueDelegate(BindableObject bindable, object value);

        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        private BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate validateValue, BindingPropertyChangedDelegate propertyChanged, BindingPropertyChangingDelegate propertyChanging,
            CoerceValueDelegate coerceValue, CreateDefaultValueDelegate defaultValueCreator, bool isReadOnly)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }
            PropertyName = propertyName;
            ReturnType = returnType ?? throw new ArgumentNullException(nameof(returnType));
            // A null declaring type is accepted here, while Xamarin.Forms throws
            // ArgumentNullException for it.
            DeclaringType = declaringType;
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            else if (defaultValue != null && !returnType.IsInstanceOfType(defaultValue) && ValueConverter.TryConvert(defaultValue, returnType, out var converted))
            {
                defaultValue = converted;
            }
            DefaultValue = defaultValue;
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            ValidateValue = validateValue;
            PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging;
            CoerceValue = coerceValue;
            DefaultValueCreator = defaultValueCreator;
            IsReadOnly = isReadOnly;
        }

        public string PropertyName { get; }

        public Type ReturnType { get; }

        public Type DeclaringType { get; }

        public object DefaultValue { get; }

        public BindingMode DefaultBindingMode { get; }

        public bool IsReadOnly { get; }

        internal ValidateValueDelegate ValidateValue { get; }

        internal BindingPropertyChangedDelegate PropertyChanged { get; }

        internal BindingPropertyChangingDelegate PropertyChanging { get; }

        internal CoerceValueDelegate CoerceValue { get; }

        internal CreateDefaultValueDelegate DefaultValueCreator { get; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false);
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged,
                propertyChanging, coerceValue, defaultValueCreator);
        }

        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindablePropertyKey(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode,
                validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true));
        }

        public override string ToString()
        {
            return (DeclaringType?.Name ?? "") + "." + PropertyName;
        }
    }

    public sealed class BindablePropertyKey
    {
        internal BindablePropertyKey(BindableProperty property)
        {
            BindableProperty = property;
        }

        public BindableProperty BindableProperty { get; }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object),
            typeof(BindableObject), null, BindingMode.OneWay, null, (b, o, n) => b.BindingContextValueChanged());

        private readonly Dictionary<BindableProperty, ValueSlot> _values = new Dictionary<BindableProperty, ValueSlot>();
        private object _inheritedContext;

        internal sealed class ValueSlot
        {
            public object Value;
            public bool HasLocal;
            public bool HasStyle;
            public object StyleValue;
            public bool HasDefault;
            public object DefaultValue;
            public BindingExpression Binding;
            public string DynamicKey;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get
            {
                return _values.TryGetValue(BindingContextProperty, out var slot) && slot.HasLocal ? slot.Value : _inheritedContext;
            }
            set
            {
                SetValue(BindingContextProperty, value);
            }
        }

        internal bool IsBindingContextSetLocally => _values.TryGetValue(BindingContextProperty, out var slot) && slot.HasLocal;

        internal object InheritedBindingContext => _inheritedContext;

        public object GetValue(BindableProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (property == BindingContextProperty)
            {
                return BindingContext;
            }
            if (_values.TryGetValue(property, out var slot))
            {
                if (slot.HasLocal)
                {
                    return slot.Value;
                }
                if (slot.HasStyle)
                {
                    return slot.StyleValue;
                }
                if (slot.HasDefault)
                {
                    return slot.DefaultValue;
                }
            }
            if (property.DefaultValueCreator != null)
            {
                var created = property.DefaultValueCreator(this);
                var s = GetSlot(property);
                s.HasDefault = true;
                s.DefaultValue = created;
                return created;
            }
            return property.DefaultValue;
        }

        public bool IsSet(BindableProperty property)
        {
            return _values.TryGetValue(property, out var slot) && (slot.HasLocal || slot.HasStyle);
        }

        public void SetValue(BindableProperty property, object value)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (property.IsReadOnly)
            {
                throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            }
            SetValueFromUser(property, value);
        }

        public void SetValue(BindablePropertyKey propertyKey, object value)
        {
            // A null key fails with NullReferenceException in this stub, where Xamarin.Forms
            // throws ArgumentNullException, and the key is not checked any further.
            SetValueFromUser(propertyKey.BindableProperty, value);
        }

        private void SetValueFromUser(BindableProperty property, object value)
        {
            if (_values.TryGetValue(property, out var slot))
            {
                if (slot.Binding != null)
                {
                    var mode = slot.Binding.Mode;
                    if (mode == BindingMode.OneWay || mode == BindingMode.OneTime)
                    {
                        slot.Binding.Detach();
                        slot.Binding = null;
                    }
                }
                slot.DynamicKey = null;
            }
            SetValueCore(property, value, ValueSource.Local);
        }

        public void ClearValue(BindableProperty property)
        {
            // A read-only property is cleared here without complaint; Xamarin.Forms refuses to
            // clear a read-only property through the plain BindableProperty overload and throws
            // InvalidOperationException.
            if (_values.TryGetValue(property, out var slot) && slot.HasLocal)
            {
                var old = GetValue(property);
                slot.HasLocal = false;
                slot.Value = null;
                RaiseIfChanged(property, old, GetValue(property));
            }
        }

        public void ClearValue(BindablePropertyKey propertyKey)
        {
            ClearValue(propertyKey.BindableProperty);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null)
            {
                throw new ArgumentNullException(nameof(targetProperty));
            }
            if (binding == null)
            {
                throw new ArgumentNullException(nameof(binding));
            }
            RemoveBinding(targetProperty);
            var slot = GetSlot(targetProperty);
            slot.DynamicKey = null;
            slot.Binding = new BindingExpression(this, targetProperty, binding);
            slot.Binding.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (_values.TryGetValue(property, out var slot) && slot.Binding != null)
            {
                slot.Binding.Detach();
                slot.Binding = null;
            }
        }

        internal BindingBase GetBinding(BindableProperty property)
        {
            return _values.TryGetValue(property, out var slot) ? slot.Binding?.Binding : null;
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            RemoveBinding(property);
            GetSlot(property).DynamicKey = key;
            ApplyDynamicResource(property, key);
        }

        internal void RemoveDynamicResource(BindableProperty property)
        {
            if (_values.TryGetValue(property, out var slot))
            {
                slot.DynamicKey = null;
            }
        }

        internal virtual void ApplyDynamicResource(BindableProperty property, string key)
        {
        }

        internal IEnumerable<KeyValuePair<BindableProperty, string>> DynamicResources()
        {
            var result = new List<KeyValuePair<BindableProperty, string>>();
            foreach (var pair in _values)
            {
                if (pair.Value.DynamicKey != null)
                {
                    result.Add(new KeyValuePair<BindableProperty, string>(pair.Key, pair.Value.DynamicKey));
                }
            }
            return result;
        }

        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            bindable.SetInheritedContext(value);
        }

        internal void SetInheritedContext(object value)
        {
            if (IsBindingContextSetLocally && !HasBindingOnContext())
            {
                return;
            }
            var old = _inheritedContext;
            _inheritedContext = value;
            if (HasBindingOnContext())
            {
                _values[BindingContextProperty].Binding.Apply();
                return;
            }
            if (!ReferenceEquals(old, value))
            {
                BindingContextValueChanged();
            }
        }

        private bool HasBindingOnContext()
        {
            return _values.TryGetValue(BindingContextProperty, out var slot) && slot.Binding != null;
        }

        private void BindingContextValueChanged()
        {
            ApplyBindings();
            OnBindingContextChanged();
        }

        protected void ApplyBindings()
        {
            foreach (var slot in new List<ValueSlot>(_values.Values))
            {
                if (slot.Binding != null && slot.Binding.Property != BindingContextProperty)
                {
                    slot.Binding.Apply();
                }
            }
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        public void UnapplyBindings()
        {
            foreach (var slot in _values.Values)
            {
                // Detach marks each binding as dead, so a later ApplyBindings or context change
                // never brings it back in this stub. Xamarin.Forms only unapplies the bindings,
                // and a later apply reconnects them.
                slot.Binding?.Detach();
            }
        }

        internal enum ValueSource
        {
            Local,
            Binding,
            Style,
        }

        internal ValueSlot GetSlot(BindableProperty property)
        {
            if (!_values.TryGetValue(property, out var slot))
            {
                slot = new ValueSlot();
                _values[property] = slot;
            }
            return slot;
        }

        internal bool HasLocalValue(BindableProperty property)
        {
            return _values.TryGetValue(property, out var slot) && slot.HasLocal;
        }

        internal void SetValueCore(BindableProperty property, object value, ValueSource source)
        {
            value = CoerceToType(property, value);
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            }
            if (property.CoerceValue != null)
            {
                value = property.CoerceValue(this, value);
            }
            var old = GetValue(property);
            var slot = GetSlot(property);
            var changed = !Equals(old, value);
            if (source == ValueSource.Style)
            {
                slot.HasStyle = true;
                if (slot.HasLocal)
                {
                    slot.StyleValue = value;
                    return;
                }
            }
            if (changed)
            {
                property.PropertyChanging?.Invoke(this, old, value);
                if (property != BindingContextProperty)
                {
                    OnPropertyChanging(property.PropertyName);
                }
            }
            if (source == ValueSource.Style)
            {
                slot.StyleValue = value;
            }
            else
            {
                slot.HasLocal = true;
                slot.Value = value;
            }
            if (changed)
            {
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, old, value);
                if (source != ValueSource.Binding && slot.Binding != null)
                {
                    slot.Binding.PushToSource(value);
                }
            }
        }

        internal void ClearStyleValue(BindableProperty property)
        {
            if (_values.TryGetValue(property, out var slot) && slot.HasStyle)
            {
                var old = GetValue(property);
                slot.HasStyle = false;
                slot.StyleValue = null;
                RaiseIfChanged(property, old, GetValue(property));
            }
        }

        private void RaiseIfChanged(BindableProperty property, object old, object value)
        {
            if (!Equals(old, value))
            {
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, old, value);
            }
        }

        private static object CoerceToType(BindableProperty property, object value)
        {
            if (value == null || property.ReturnType.IsInstanceOfType(value))
            {
                return value;
            }
            if (ValueConverter.TryConvert(value, property.ReturnType, out var converted))
            {
                return converted;
            }
            // An unconvertible value throws here, whereas Xamarin.Forms logs a warning and leaves
            // the property as it was.
            throw new ArgumentException($"Value of type {value.GetType()} cannot be converted to {property.ReturnType} for {property.PropertyName}");
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter converter = null, string stringFormat = null)
        {
            self.SetBinding(targetProperty, new Binding(path, mode, converter, null, stringFormat));
        }
    }
}
