// Stand-in for Xamarin.Forms (not served here): resource dictionaries, styles, setters, triggers, templates and OnPlatform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    public class ResourceDictionary : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _inner = new Dictionary<string, object>();
        private readonly ObservableCollection<ResourceDictionary> _merged = new ObservableCollection<ResourceDictionary>();
        private ResourceDictionary _sourceInstance;
        private Uri _source;

        public ResourceDictionary()
        {
            _merged.CollectionChanged += (s, e) =>
            {
                foreach (ResourceDictionary d in e.OldItems ?? new ResourceDictionary[0])
                {
                    d.ValuesChanged -= OnChildChanged;
                }
                foreach (ResourceDictionary d in e.NewItems ?? new ResourceDictionary[0])
                {
                    d.ValuesChanged += OnChildChanged;
                }
                RaiseChanged();
            };
        }

        internal event EventHandler ValuesChanged;

        public ICollection<ResourceDictionary> MergedDictionaries => _merged;

        public Uri Source
        {
            get
            {
                return _source;
            }
            set
            {
                // Setting Source from code loads the dictionary here, while Xamarin.Forms throws
                // an InvalidOperationException because there Source can only be set from XAML.
                SetAndLoadSource(value, value?.OriginalString, Assembly.GetCallingAssembly(), null);
            }
        }

        public void SetAndLoadSource(Uri value, string resourcePath, Assembly assembly, System.Xml.IXmlLineInfo lineInfo)
        {
            _source = value;
            if (_sourceInstance != null)
            {
                _sourceInstance.ValuesChanged -= OnChildChanged;
            }
            _sourceInstance = value == null ? null : XamlLoader.LoadResourceDictionary(resourcePath ?? value.OriginalString, assembly, lineInfo);
            if (_sourceInstance != null)
            {
                _sourceInstance.ValuesChanged += OnChildChanged;
            }
            RaiseChanged();
        }

        internal void SetAndLoadSourceFromXaml(Uri value, ResourceDictionary loaded)
        {
            _source = value;
            _sourceInstance = loaded;
            if (loaded != null)
            {
                loaded.ValuesChanged += OnChildChanged;
            }
            RaiseChanged();
        }

        private void OnChildChanged(object sender, EventArgs e)
        {
            RaiseChanged();
        }

        private void RaiseChanged()
        {
            ValuesChanged?.Invoke(this, EventArgs.Empty);
        }

        public object this[string key]
        {
            get
            {
                if (TryGetValue(key, out var value))
                {
                    return value;
                }
                throw new KeyNotFoundException($"The resource '{key}' is not present in the dictionary.");
            }
            set
            {
                _inner[key] = value;
                RaiseChanged();
            }
        }

        public ICollection<string> Keys => _inner.Keys;

        public ICollection<object> Values => _inner.Values;

        public int Count => _inner.Count;

        public bool IsReadOnly => false;

        public void Add(string key, object value)
        {
            if (_inner.ContainsKey(key))
            {
                throw new ArgumentException($"A resource with the key '{key}' is already present in the ResourceDictionary.");
            }
            _inner.Add(key, value);
            RaiseChanged();
        }

        /// <summary>
        /// The style's Class is ignored here, so every style is keyed by its target type's full
        /// name. In Xamarin.Forms, a style that has a Class is stored under a style-class key
        /// instead.
        /// </summary>
        public void Add(Style style)
        {
            Add(style.TargetType.FullName, style);
        }

        public void Add(ResourceDictionary mergedResourceDictionary)
        {
            MergedDictionaries.Add(mergedResourceDictionary);
        }

        public bool ContainsKey(string key)
        {
            return _inner.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            var removed = _inner.Remove(key);
            if (removed)
            {
                RaiseChanged();
            }
            return removed;
        }

        public void Clear()
        {
            _inner.Clear();
            RaiseChanged();
        }

        public bool TryGetValue(string key, out object value)
        {
            if (_inner.TryGetValue(key, out value))
            {
                return true;
            }
            if (_sourceInstance != null && _sourceInstance.TryGetValue(key, out value))
            {
                return true;
            }
            foreach (var merged in _merged.Reverse())
            {
                if (merged.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _inner.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item)
        {
            Add(item.Key, item.Value);
        }

        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item)
        {
            return ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);
        }

        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item)
        {
            return Remove(item.Key);
        }
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        public Style(Type targetType)
        {
            TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));
        }

        public Type TargetType { get; }

        public Style BasedOn { get; set; }

        public string BaseResourceKey { get; set; }

        public bool ApplyToDerivedTypes { get; set; }

        public bool CanCascade { get; set; }

        public string Class { get; set; }

        public IList<Setter> Setters { get; } = new List<Setter>();

        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();

        public IList<Behavior> Behaviors { get; } = new List<Behavior>();

        /// <summary>
        /// This stub applies only BasedOn, setters and triggers. Xamarin.Forms also attaches the
        /// style's Behaviors to the element and resolves BaseResourceKey as a dynamic base style.
        /// </summary>
        internal void Apply(Element target)
        {
            BasedOn?.Apply(target);
            foreach (var setter in Setters)
            {
                setter.ApplyFromStyle(target);
            }
            foreach (var trigger in Triggers)
            {
                trigger.AttachTo(target);
            }
        }

        internal void Unapply(Element target)
        {
            foreach (var trigger in Triggers)
            {
                trigger.DetachFrom(target);
            }
            foreach (var setter in Setters)
            {
                if (setter.Property != null)
                {
                    target.ClearStyleValue(setter.Property);
                }
            }
            BasedOn?.Unapply(target);
        }
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }

        public object Value { get; set; }

        public string TargetName { get; set; }

        internal void ApplyFromStyle(Element target)
        {
            if (Property == null)
            {
                return;
            }
            // A dynamic resource is looked up once here, and a missing key leaves the property
            // untouched. Xamarin.Forms instead links the property to the key through
            // SetDynamicResource, so later changes to the resource still reach it.
            if (Value is Internals.DynamicResource dynamic)
            {
                if (target.TryGetResource(dynamic.Key, out var resource))
                {
                    target.SetValueCore(Property, resource, BindableObject.ValueSource.Style);
                }
                return;
            }
            if (Value is BindingBase binding)
            {
                target.SetBinding(Property, binding);
                return;
            }
            target.SetValueCore(Property, Value, BindableObject.ValueSource.Style);
        }

        internal void ApplyFromTrigger(BindableObject target)
        {
            if (Value is BindingBase binding)
            {
                target.SetBinding(Property, binding);
                return;
            }
            var value = Value;
            if (value is Internals.DynamicResource dynamic)
            {
                (target as Element)?.TryGetResource(dynamic.Key, out value);
            }
            target.SetValueCore(Property, value, BindableObject.ValueSource.Local);
        }
    }

    public abstract class Condition
    {
        internal abstract void Attach(BindableObject target, Action changed);

        internal abstract void Detach(BindableObject target);

        internal abstract bool IsTrue(BindableObject target);

        internal static bool Matches(object actual, object expected)
        {
            if (expected is string s && actual != null && !(actual is string) && ValueConverter.TryConvert(s, actual.GetType(), out var converted))
            {
                expected = converted;
            }
            return Equals(actual, expected);
        }
    }

    public sealed class BindingCondition : Condition
    {
        private static int _count;
        private readonly BindableProperty _conditionProperty;
        private readonly Dictionary<BindableObject, Action> _targets = new Dictionary<BindableObject, Action>();

        public BindingCondition()
        {
            _conditionProperty = BindableProperty.Create("BindingCondition" + (++_count), typeof(object), typeof(BindingCondition), null,
                propertyChanged: (b, o, n) =>
                {
                    if (_targets.TryGetValue(b, out var changed))
                    {
                        changed();
                    }
                });
        }

        public BindingBase Binding { get; set; }

        public object Value { get; set; }

        internal override void Attach(BindableObject target, Action changed)
        {
            _targets[target] = changed;
            if (Binding != null)
            {
                target.SetBinding(_conditionProperty, Binding);
            }
        }

        internal override void Detach(BindableObject target)
        {
            _targets.Remove(target);
            target.RemoveBinding(_conditionProperty);
        }

        internal override bool IsTrue(BindableObject target)
        {
            return Matches(target.GetValue(_conditionProperty), Value);
        }
    }

    public sealed class PropertyCondition : Condition
    {
        private readonly Dictionary<BindableObject, System.ComponentModel.PropertyChangedEventHandler> _handlers =
            new Dictionary<BindableObject, System.ComponentModel.PropertyChangedEventHandler>();

        public BindableProperty Property { get; set; }

        public object Value { get; set; }

        internal override void Attach(BindableObject target, Action changed)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = (s, e) =>
            {
                if (Property != null && e.PropertyName == Property.PropertyName)
                {
                    changed();
                }
            };
            _handlers[target] = handler;
            target.PropertyChanged += handler;
        }

        internal override void Detach(BindableObject target)
        {
            if (_handlers.TryGetValue(target, out var handler))
            {
                target.PropertyChanged -= handler;
                _handlers.Remove(target);
            }
        }

        internal override bool IsTrue(BindableObject target)
        {
            return Property != null && Matches(target.GetValue(Property), Value);
        }
    }

    [ContentProperty(nameof(Setters))]
    public abstract class TriggerBase : BindableObject
    {
        private readonly Dictionary<BindableObject, List<(BindableProperty Property, object Before, object Set)>> _active =
            new Dictionary<BindableObject, List<(BindableProperty Property, object Before, object Set)>>();

        internal TriggerBase(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; }

        public IList<Setter> Setters { get; } = new List<Setter>();

        internal abstract IList<Condition> ConditionList { get; }

        internal void AttachTo(BindableObject target)
        {
            foreach (var condition in ConditionList)
            {
                condition.Attach(target, () => Evaluate(target));
            }
            Evaluate(target);
        }

        internal void DetachFrom(BindableObject target)
        {
            foreach (var condition in ConditionList)
            {
                condition.Detach(target);
            }
            Deactivate(target);
        }

        private void Evaluate(BindableObject target)
        {
            var isTrue = ConditionList.Count > 0 && ConditionList.All(c => c.IsTrue(target));
            if (isTrue && !_active.ContainsKey(target))
            {
                var saved = new List<(BindableProperty Property, object Before, object Set)>();
                _active[target] = saved;
                foreach (var setter in Setters)
                {
                    if (setter.Property == null)
                    {
                        continue;
                    }
                    var before = target.HasLocalValue(setter.Property) ? target.GetValue(setter.Property) : Unset;
                    setter.ApplyFromTrigger(target);
                    saved.Add((setter.Property, before, target.GetValue(setter.Property)));
                }
            }
            else if (!isTrue)
            {
                Deactivate(target);
            }
        }

        private static readonly object Unset = new object();

        private void Deactivate(BindableObject target)
        {
            if (!_active.TryGetValue(target, out var saved))
            {
                return;
            }
            _active.Remove(target);
            // a value another trigger set since (two triggers on one property taking turns) stays
            foreach (var (property, before, set) in saved.Where(s => Equals(target.GetValue(s.Property), s.Set)).Reverse())
            {
                if (before == Unset)
                {
                    target.ClearValue(property);
                }
                else
                {
                    target.SetValueCore(property, before, ValueSource.Local);
                }
            }
        }
    }

    public sealed class Trigger : TriggerBase
    {
        private readonly PropertyCondition _condition = new PropertyCondition();

        public Trigger(Type targetType) : base(targetType)
        {
        }

        public BindableProperty Property
        {
            get { return _condition.Property; }
            set { _condition.Property = value; }
        }

        public object Value
        {
            get { return _condition.Value; }
            set { _condition.Value = value; }
        }

        internal override IList<Condition> ConditionList => new Condition[] { _condition };
    }

    public sealed class DataTrigger : TriggerBase
    {
        private readonly BindingCondition _condition = new BindingCondition();

        public DataTrigger(Type targetType) : base(targetType)
        {
        }

        public BindingBase Binding
        {
            get { return _condition.Binding; }
            set { _condition.Binding = value; }
        }

        public object Value
        {
            get { return _condition.Value; }
            set { _condition.Value = value; }
        }

        internal override IList<Condition> ConditionList => new Condition[] { _condition };
    }

    public sealed class MultiTrigger : TriggerBase
    {
        public MultiTrigger(Type targetType) : base(targetType)
        {
        }

        public IList<Condition> Conditions { get; } = new List<Condition>();

        internal override IList<Condition> ConditionList => Conditions;
    }

    public class ElementTemplate
    {
        internal ElementTemplate()
        {
        }

        internal ElementTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate;
        }

        public Func<object> LoadTemplate { get; set; }

        public object CreateContent()
        {
            if (LoadTemplate == null)
            {
                throw new InvalidOperationException("LoadTemplate should not be null");
            }
            return LoadTemplate();
        }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate()
        {
        }

        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate)
        {
        }

        public DataTemplate(Type type) : base(() => Activator.CreateInstance(type))
        {
        }

        internal DataTemplate Select(object item, BindableObject container)
        {
            return this is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : this;
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var result = OnSelectTemplate(item, container);
            if (result is DataTemplateSelector)
            {
                throw new NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            }
            return result;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate()
        {
        }

        public ControlTemplate(Func<object> createTemplate) : base(createTemplate)
        {
        }

        public ControlTemplate(Type type) : base(() => Activator.CreateInstance(type))
        {
        }
    }

    [ContentProperty(nameof(Platforms))]
    public class OnPlatform<T>
    {
        public T Default { get; set; }

        public IList<On> Platforms { get; } = new List<On>();

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            foreach (var on in onPlatform.Platforms)
            {
                if (on.Platform != null && on.Platform.Contains(Device.RuntimePlatform))
                {
                    if (on.Value is T typed)
                    {
                        return typed;
                    }
                    if (ValueConverter.TryConvert(on.Value, typeof(T), out var converted))
                    {
                        return (T)converted;
                    }
                }
            }
            return onPlatform.Default;
        }
    }

    [ContentProperty(nameof(Value))]
    public class On
    {
        public IList<string> Platform { get; set; }

        public object Value { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Xamarin.Forms.Internals
{
    public class DynamicResource
    {
        public DynamicResource(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }

    public class EventArg<T> : EventArgs
    {
        public EventArg(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
