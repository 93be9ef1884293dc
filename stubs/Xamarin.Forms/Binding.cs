// Stand-in for Xamarin.Forms (not served here): bindings, their path evaluation and value conversion.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        /// <summary>
        /// These setters never check state in this stub; in Xamarin.Forms, changing a binding's
        /// properties while it is applied throws InvalidOperationException.
        /// </summary>
        public BindingMode Mode { get; set; }

        public string StringFormat { get; set; }

        public object FallbackValue { get; set; }

        public object TargetNullValue { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            // A null or blank path is accepted here and evaluated as the source itself, while the
            // Xamarin.Forms constructor throws ArgumentNullException or ArgumentException for it.
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object Source { get; set; }

        /// <summary>
        /// Nothing in this stub reads this value; in Xamarin.Forms it names the native-view event
        /// that sends the target's value back to the source.
        /// </summary>
        public string UpdateSourceEventName { get; set; }
    }

    public class TemplateBinding : BindingBase
    {
        public TemplateBinding()
        {
        }

        public TemplateBinding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
        }

        public string Path { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }
    }

    internal sealed class BindingExpression
    {
        private readonly BindableObject _target;
        private readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> _subscriptions =
            new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
        private readonly string[] _parts;
        private bool _applying;
        private object _leafOwner;
        private string _leafPart;
        private bool _detached;

        public BindingExpression(BindableObject target, BindableProperty property, BindingBase binding)
        {
            _target = target;
            Property = property;
            Binding = binding;
            var path = binding is Binding b ? b.Path : ((TemplateBinding)binding).Path;
            _parts = ParsePath(path);
            Mode = binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode;
        }

        public BindableProperty Property { get; }

        public BindingBase Binding { get; }

        public BindingMode Mode { get; }

        private IValueConverter Converter => Binding is Binding b ? b.Converter : ((TemplateBinding)Binding).Converter;

        private object ConverterParameter => Binding is Binding b ? b.ConverterParameter : ((TemplateBinding)Binding).ConverterParameter;

        internal static string[] ParsePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == ".")
            {
                return new string[0];
            }
            var parts = new List<string>();
            foreach (var raw in path.Trim().Split('.'))
            {
                var part = raw.Trim();
                while (part.Length > 0)
                {
                    var open = part.IndexOf('[');
                    if (open < 0)
                    {
                        parts.Add(part);
                        break;
                    }
                    if (open > 0)
                    {
                        parts.Add(part.Substring(0, open));
                    }
                    var close = part.IndexOf(']', open);
                    parts.Add(part.Substring(open, close - open + 1));
                    part = part.Substring(close + 1);
                }
            }
            return parts.ToArray();
        }

        private object ResolveSource()
        {
            if (Binding is Binding b && b.Source != null)
            {
                return b.Source;
            }
            if (Binding is TemplateBinding)
            {
                return (_target as Element)?.FindTemplatedParent();
            }
            return Property == BindableObject.BindingContextProperty ? _target.InheritedBindingContext : _target.BindingContext;
        }

        public void Apply()
        {
            if (_detached)
            {
                return;
            }
            Unsubscribe();
            var source = ResolveSource();
            var subscribe = Mode != BindingMode.OneTime;
            var ok = TryEvaluate(source, subscribe, out var value);
            if (Mode == BindingMode.OneWayToSource)
            {
                if (ok || _leafOwner != null)
                {
                    PushToSource(_target.GetValue(Property));
                }
                return;
            }
            SetTarget(ok, value);
        }

        private bool TryEvaluate(object source, bool subscribe, out object value)
        {
            _leafOwner = null;
            _leafPart = null;
            value = null;
            if (source == null && (!(Binding is Binding b) || b.Source == null))
            {
                return false;
            }
            var current = source;
            for (var i = 0; i < _parts.Length; i++)
            {
                if (current == null)
                {
                    return false;
                }
                var part = _parts[i];
                if (subscribe && current is INotifyPropertyChanged npc)
                {
                    Subscribe(npc, part);
                }
                if (i == _parts.Length - 1)
                {
                    _leafOwner = current;
                    _leafPart = part;
                }
                if (!TryGetMember(current, part, out current))
                {
                    return false;
                }
            }
            value = current;
            return true;
        }

        private void Subscribe(INotifyPropertyChanged npc, string part)
        {
            var name = part.StartsWith("[") ? null : part;
            var key = part.StartsWith("[") ? part.Substring(1, part.Length - 2) : null;
            PropertyChangedEventHandler handler = (s, e) =>
            {
                var changed = e.PropertyName;
                if (string.IsNullOrEmpty(changed) || changed == name
                    || (key != null && (changed == "Item" || changed == "Item[]" || changed == "Item[" + key + "]" || changed == "[" + key + "]")))
                {
                    OnSourceChanged();
                }
            };
            npc.PropertyChanged += handler;
            _subscriptions.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(npc, handler));
        }

        private void OnSourceChanged()
        {
            if (_applying || _detached)
            {
                return;
            }
            if (Mode == BindingMode.OneWayToSource || Mode == BindingMode.OneTime)
            {
                return;
            }
            Apply();
        }

        private void Unsubscribe()
        {
            foreach (var pair in _subscriptions)
            {
                pair.Key.PropertyChanged -= pair.Value;
            }
            _subscriptions.Clear();
        }

        public void Detach()
        {
            _detached = true;
            Unsubscribe();
        }

        private void SetTarget(bool ok, object value)
        {
            object result;
            if (!ok)
            {
                result = Binding.FallbackValue ?? Property.DefaultValue;
            }
            else
            {
                result = value;
                if (Converter != null)
                {
                    result = Converter.Convert(result, Property.ReturnType, ConverterParameter, CultureInfo.CurrentUICulture);
                }
                if (Binding.StringFormat != null && result != null && (Property.ReturnType == typeof(string) || Property.ReturnType == typeof(object)))
                {
                    result = string.Format(CultureInfo.CurrentCulture, Binding.StringFormat, result);
                }
                if (result == null && Binding.TargetNullValue != null)
                {
                    result = Binding.TargetNullValue;
                }
                if (result != null && !Property.ReturnType.IsInstanceOfType(result) && !ValueConverter.TryConvert(result, Property.ReturnType, out result))
                {
                    result = Binding.FallbackValue ?? Property.DefaultValue;
                }
                if (result == null && Property.ReturnType.IsValueType && Nullable.GetUnderlyingType(Property.ReturnType) == null)
                {
                    result = Property.DefaultValue;
                }
            }
            _applying = true;
            try
            {
                _target.SetValueCore(Property, result, BindableObject.ValueSource.Binding);
            }
            finally
            {
                _applying = false;
            }
        }

        public void PushToSource(object value)
        {
            if (_applying || _detached || (Mode != BindingMode.TwoWay && Mode != BindingMode.OneWayToSource))
            {
                return;
            }
            if (_leafOwner == null)
            {
                return; // only to the source the binding was last applied to (a new context reaches it when its turn comes)
            }
            var memberType = GetMemberType(_leafOwner, _leafPart);
            if (memberType == null)
            {
                return;
            }
            var converted = value;
            if (Converter != null)
            {
                converted = Converter.ConvertBack(value, memberType, ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (converted != null && !memberType.IsInstanceOfType(converted) && !ValueConverter.TryConvert(converted, memberType, out converted))
            {
                return;
            }
            _applying = true;
            try
            {
                TrySetMember(_leafOwner, _leafPart, converted);
            }
            finally
            {
                _applying = false;
            }
        }

        private static bool TryGetMember(object owner, string part, out object value)
        {
            value = null;
            if (part.StartsWith("["))
            {
                var key = part.Substring(1, part.Length - 2);
                if (owner is IDictionary dict)
                {
                    if (dict.Contains(key))
                    {
                        value = dict[key];
                        return true;
                    }
                }
                var indexer = FindIndexer(owner.GetType(), key, out var index);
                if (indexer != null)
                {
                    try
                    {
                        value = indexer.GetValue(owner, new[] { index });
                        return true;
                    }
                    catch (TargetInvocationException)
                    {
                        return false;
                    }
                }
                if (owner is IList list && int.TryParse(key, out var i) && i >= 0 && i < list.Count)
                {
                    value = list[i];
                    return true;
                }
                return false;
            }
            var prop = FindProperty(owner.GetType(), part);
            if (prop != null && prop.GetIndexParameters().Length == 0)
            {
                value = prop.GetValue(owner);
                return true;
            }
            var field = owner.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
            {
                value = field.GetValue(owner);
                return true;
            }
            return false;
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null)
                {
                    return p;
                }
            }
            return type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);
        }

        private static PropertyInfo FindIndexer(Type type, string key, out object index)
        {
            index = null;
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var ps = p.GetIndexParameters();
                if (ps.Length != 1)
                {
                    continue;
                }
                if (ps[0].ParameterType == typeof(string))
                {
                    index = key;
                    return p;
                }
                if (ValueConverter.TryConvert(key, ps[0].ParameterType, out var converted))
                {
                    index = converted;
                    return p;
                }
            }
            return null;
        }

        private static Type GetMemberType(object owner, string part)
        {
            if (part.StartsWith("["))
            {
                var indexer = FindIndexer(owner.GetType(), part.Substring(1, part.Length - 2), out _);
                return indexer?.PropertyType ?? typeof(object);
            }
            var prop = FindProperty(owner.GetType(), part);
            if (prop != null)
            {
                return prop.CanWrite ? prop.PropertyType : null;
            }
            return owner.GetType().GetField(part)?.FieldType;
        }

        private static void TrySetMember(object owner, string part, object value)
        {
            if (part.StartsWith("["))
            {
                var key = part.Substring(1, part.Length - 2);
                if (owner is IDictionary dict)
                {
                    dict[key] = value;
                    return;
                }
                var indexer = FindIndexer(owner.GetType(), key, out var index);
                if (indexer != null && indexer.CanWrite)
                {
                    indexer.SetValue(owner, value, new[] { index });
                }
                return;
            }
            var prop = FindProperty(owner.GetType(), part);
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(owner, value);
                return;
            }
            owner.GetType().GetField(part)?.SetValue(owner, value);
        }
    }

    internal static class ValueConverter
    {
        public static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (type == typeof(object) || type.IsInstanceOfType(value))
            {
                return true;
            }
            var underlying = Nullable.GetUnderlyingType(type);
            if (value == null)
            {
                return !type.IsValueType || underlying != null;
            }
            if (underlying != null)
            {
                type = underlying;
                if (type.IsInstanceOfType(value))
                {
                    return true;
                }
            }
            if (value is string s && StringConversion.TryConvert(s, type, out result))
            {
                return true;
            }
            if (type == typeof(string))
            {
                result = System.Convert.ToString(value, CultureInfo.CurrentCulture);
                return true;
            }
            if (type.IsEnum && value is IConvertible && !(value is string))
            {
                result = Enum.ToObject(type, value);
                return true;
            }
            var implicitOp = FindImplicit(type, value.GetType());
            if (implicitOp != null)
            {
                result = implicitOp.Invoke(null, new[] { value });
                return true;
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !(value is string))
            {
                try
                {
                    result = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
                {
                }
            }
            result = null;
            return false;
        }

        private static MethodInfo FindImplicit(Type target, Type source)
        {
            foreach (var t in new[] { target, source })
            {
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if (m.Name == "op_Implicit" && target.IsAssignableFrom(m.ReturnType) && m.GetParameters()[0].ParameterType.IsAssignableFrom(source))
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }
}
