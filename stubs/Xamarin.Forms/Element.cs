// Stand-in for Xamarin.Forms (not served here): the element tree, resources lookup, styles, effects, behaviors and gestures.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element)
        {
            Element = element;
        }

        public Element Element { get; }
    }

    public class Menu : Element
    {
    }

    public abstract class Element : BindableObject
    {
        public static readonly BindableProperty MenuProperty = BindableProperty.CreateAttached("Menu", typeof(Menu), typeof(Element), null);

        public static Menu GetMenu(BindableObject bindable)
        {
            return (Menu)bindable.GetValue(MenuProperty);
        }

        public static void SetMenu(BindableObject bindable, Menu menu)
        {
            bindable.SetValue(MenuProperty, menu);
        }

        private readonly List<Element> _logicalChildren = new List<Element>();
        private readonly List<Element> _contextChildren = new List<Element>();
        private Element _parent;
        private ObservableCollection<Effect> _effects;
        internal Dictionary<string, object> NameScopeMap;
        internal Element TemplatedParent;

        public event EventHandler<ElementEventArgs> ChildAdded;

        public event EventHandler<ElementEventArgs> ChildRemoved;

        public event EventHandler<ElementEventArgs> DescendantAdded;

        public event EventHandler<ElementEventArgs> DescendantRemoved;

        public string StyleId { get; set; }

        public string ClassId { get; set; }

        public string AutomationId { get; set; }

        public Element Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (ReferenceEquals(_parent, value))
                {
                    return;
                }
                OnPropertyChanging(nameof(Parent));
                _parent = value;
                SetInheritedContext(value?.BindingContext);
                OnParentSet();
                OnPropertyChanged(nameof(Parent));
            }
        }

        public Element RealParent => _parent;

        public IReadOnlyList<Element> LogicalChildren => _logicalChildren;

        public IList<Effect> Effects
        {
            get
            {
                if (_effects == null)
                {
                    _effects = new ObservableCollection<Effect>();
                    _effects.CollectionChanged += (s, e) =>
                    {
                        // Only added effects get their Element set, and removed ones keep theirs;
                        // nothing resolves ResolveId into a platform effect, unlike Xamarin.Forms,
                        // which attaches and detaches effects on the platform.
                        foreach (Effect effect in e.NewItems ?? new Effect[0])
                        {
                            effect.Element = this;
                        }
                    };
                }
                return _effects;
            }
        }

        internal void AddLogicalChild(Element child)
        {
            if (child == null)
            {
                return;
            }
            _logicalChildren.Add(child);
            OnChildAdded(child);
        }

        internal void InsertLogicalChild(int index, Element child)
        {
            _logicalChildren.Insert(Math.Min(index, _logicalChildren.Count), child);
            OnChildAdded(child);
        }

        internal void RemoveLogicalChild(Element child)
        {
            if (child != null && _logicalChildren.Remove(child))
            {
                OnChildRemoved(child);
            }
        }

        internal void AddContextChild(Element child)
        {
            if (child != null && !_contextChildren.Contains(child))
            {
                _contextChildren.Add(child);
                child.Parent = this;
            }
        }

        internal void RemoveContextChild(Element child)
        {
            if (child != null && _contextChildren.Remove(child) && child.Parent == this)
            {
                child.Parent = null;
            }
        }

        protected virtual void OnChildAdded(Element child)
        {
            child.Parent = this;
            ChildAdded?.Invoke(this, new ElementEventArgs(child));
            for (var e = this; e != null; e = e._parent)
            {
                e.DescendantAdded?.Invoke(e, new ElementEventArgs(child));
            }
        }

        protected virtual void OnChildRemoved(Element child)
        {
            if (child.Parent == this)
            {
                child.Parent = null;
            }
            ChildRemoved?.Invoke(this, new ElementEventArgs(child));
            for (var e = this; e != null; e = e._parent)
            {
                e.DescendantRemoved?.Invoke(e, new ElementEventArgs(child));
            }
        }

        protected virtual void OnParentSet()
        {
            OnResourcesChanged();
        }

        protected override void OnBindingContextChanged()
        {
            var context = BindingContext;
            foreach (var child in _logicalChildren.ToArray())
            {
                child.SetInheritedContext(context);
            }
            foreach (var child in _contextChildren.ToArray())
            {
                child.SetInheritedContext(context);
            }
            base.OnBindingContextChanged();
        }

        public object FindByName(string name)
        {
            for (var e = this; e != null; e = e._parent)
            {
                if (e.NameScopeMap != null)
                {
                    return e.NameScopeMap.TryGetValue(name, out var value) ? value : null;
                }
            }
            return null;
        }

        internal Element FindTemplatedParent()
        {
            for (var e = this; e != null; e = e._parent)
            {
                if (e.TemplatedParent != null)
                {
                    return e.TemplatedParent;
                }
            }
            return null;
        }

        internal virtual ResourceDictionary OwnResources => null;

        internal bool TryGetResource(string key, out object value)
        {
            for (var e = this; e != null; e = e._parent)
            {
                var resources = e.OwnResources;
                if (resources != null && resources.TryGetValue(key, out value))
                {
                    return true;
                }
                if (e is Application)
                {
                    value = null;
                    return false;
                }
            }
            var app = Application.Current;
            if (app != null && app.OwnResources != null && app.OwnResources.TryGetValue(key, out value))
            {
                return true;
            }
            value = null;
            return false;
        }

        internal override void ApplyDynamicResource(BindableProperty property, string key)
        {
            if (TryGetResource(key, out var value))
            {
                SetValueCore(property, value, ValueSource.Local);
            }
        }

        internal void OnResourcesChanged()
        {
            foreach (var pair in DynamicResources())
            {
                ApplyDynamicResource(pair.Key, pair.Value);
            }
            OnResourcesChangedCore();
            foreach (var child in _logicalChildren.ToArray())
            {
                child.OnResourcesChanged();
            }
            foreach (var child in _contextChildren.ToArray())
            {
                child.OnResourcesChanged();
            }
        }

        internal virtual void OnResourcesChangedCore()
        {
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            return (T)element.FindByName(name);
        }
    }

    public class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(NavigableElement), null,
            propertyChanged: (b, o, n) => ((NavigableElement)b).ApplyStyles());

        private Style _appliedStyle;
        private INavigation _navigation;

        public Style Style
        {
            get { return (Style)GetValue(StyleProperty); }
            set { SetValue(StyleProperty, value); }
        }

        public INavigation Navigation => _navigation ?? (_navigation = new NavigationProxy(this));

        internal override void OnResourcesChangedCore()
        {
            ApplyStyles();
        }

        private void ApplyStyles()
        {
            var desired = Style ?? FindImplicitStyle();
            if (ReferenceEquals(desired, _appliedStyle))
            {
                return;
            }
            _appliedStyle?.Unapply(this);
            _appliedStyle = desired;
            desired?.Apply(this);
        }

        private Style FindImplicitStyle()
        {
            for (var t = GetType(); t != null && t != typeof(Element); t = t.BaseType)
            {
                if (TryGetResource(t.FullName, out var value) && value is Style style && (t == GetType() || style.ApplyToDerivedTypes))
                {
                    return style;
                }
            }
            return null;
        }
    }

    public class VisualElement : NavigableElement
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
        private static readonly BindablePropertyKey IsFocusedPropertyKey = BindableProperty.CreateReadOnly(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty IsFocusedProperty = IsFocusedPropertyKey.BindableProperty;
        public static readonly BindableProperty TabIndexProperty = BindableProperty.Create(nameof(TabIndex), typeof(int), typeof(VisualElement), 0);

        private ResourceDictionary _resources;
        private ObservableCollection<TriggerBase> _triggers;
        private ObservableCollection<Behavior> _behaviors;
        private Rectangle _bounds = new Rectangle(0, 0, -1, -1);

        public event EventHandler<FocusEventArgs> Focused;

        public event EventHandler<FocusEventArgs> Unfocused;

        public event EventHandler SizeChanged;

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public double HeightRequest
        {
            get { return (double)GetValue(HeightRequestProperty); }
            set { SetValue(HeightRequestProperty, value); }
        }

        public double WidthRequest
        {
            get { return (double)GetValue(WidthRequestProperty); }
            set { SetValue(WidthRequestProperty, value); }
        }

        public double MinimumHeightRequest
        {
            get { return (double)GetValue(MinimumHeightRequestProperty); }
            set { SetValue(MinimumHeightRequestProperty, value); }
        }

        public double MinimumWidthRequest
        {
            get { return (double)GetValue(MinimumWidthRequestProperty); }
            set { SetValue(MinimumWidthRequestProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty) && IsEnabledCore; }
            set { SetValue(IsEnabledProperty, value); }
        }

        protected virtual bool IsEnabledCore => true;

        public bool InputTransparent
        {
            get { return (bool)GetValue(InputTransparentProperty); }
            set { SetValue(InputTransparentProperty, value); }
        }

        public double Opacity
        {
            get { return (double)GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }

        public double Rotation
        {
            get { return (double)GetValue(RotationProperty); }
            set { SetValue(RotationProperty, value); }
        }

        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        public double TranslationX
        {
            get { return (double)GetValue(TranslationXProperty); }
            set { SetValue(TranslationXProperty, value); }
        }

        public double TranslationY
        {
            get { return (double)GetValue(TranslationYProperty); }
            set { SetValue(TranslationYProperty, value); }
        }

        public bool IsFocused => (bool)GetValue(IsFocusedProperty);

        public int TabIndex
        {
            get { return (int)GetValue(TabIndexProperty); }
            set { SetValue(TabIndexProperty, value); }
        }

        public Rectangle Bounds => _bounds;

        public double X => _bounds.X;

        public double Y => _bounds.Y;

        public double Width => _bounds.Width;

        public double Height => _bounds.Height;

        public ResourceDictionary Resources
        {
            get
            {
                if (_resources == null)
                {
                    Resources = new ResourceDictionary();
                }
                return _resources;
            }
            set
            {
                if (_resources != null)
                {
                    _resources.ValuesChanged -= OnOwnResourcesChanged;
                }
                _resources = value;
                if (_resources != null)
                {
                    _resources.ValuesChanged += OnOwnResourcesChanged;
                }
                OnResourcesChanged();
            }
        }

        internal override ResourceDictionary OwnResources => _resources;

        private void OnOwnResourcesChanged(object sender, EventArgs e)
        {
            OnResourcesChanged();
        }

        public IList<TriggerBase> Triggers
        {
            get
            {
                if (_triggers == null)
                {
                    _triggers = new ObservableCollection<TriggerBase>();
                    _triggers.CollectionChanged += (s, e) =>
                    {
                        foreach (TriggerBase t in e.OldItems ?? new TriggerBase[0])
                        {
                            t.DetachFrom(this);
                        }
                        foreach (TriggerBase t in e.NewItems ?? new TriggerBase[0])
                        {
                            t.AttachTo(this);
                        }
                    };
                }
                return _triggers;
            }
        }

        public IList<Behavior> Behaviors
        {
            get
            {
                if (_behaviors == null)
                {
                    _behaviors = new ObservableCollection<Behavior>();
                    _behaviors.CollectionChanged += (s, e) =>
                    {
                        foreach (Behavior b in e.OldItems ?? new Behavior[0])
                        {
                            ((IAttachedObject)b).DetachFrom(this);
                        }
                        foreach (Behavior b in e.NewItems ?? new Behavior[0])
                        {
                            ((IAttachedObject)b).AttachTo(this);
                        }
                    };
                }
                return _behaviors;
            }
        }

        /// <summary>
        /// Focus always succeeds here: the flag is set and true is returned without any platform
        /// request, whereas in Xamarin.Forms the platform decides and the result can be false.
        /// </summary>
        public bool Focus()
        {
            if (!IsFocused)
            {
                SetValue(IsFocusedPropertyKey, true);
                Focused?.Invoke(this, new FocusEventArgs(this, true));
            }
            return true;
        }

        public void Unfocus()
        {
            if (IsFocused)
            {
                SetValue(IsFocusedPropertyKey, false);
                Unfocused?.Invoke(this, new FocusEventArgs(this, false));
            }
        }

        /// <summary>
        /// Only SizeChanged and OnSizeAllocated follow a new size; no PropertyChanged is raised for
        /// X, Y, Width or Height, which Xamarin.Forms raises when bounds change.
        /// </summary>
        public void Layout(Rectangle bounds)
        {
            var sizeChanged = bounds.Width != _bounds.Width || bounds.Height != _bounds.Height;
            _bounds = bounds;
            if (sizeChanged)
            {
                OnSizeAllocated(bounds.Width, bounds.Height);
                SizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnSizeAllocated(double width, double height)
        {
        }

        public SizeRequest Measure(double widthConstraint, double heightConstraint)
        {
            return OnMeasure(widthConstraint, heightConstraint);
        }

        protected virtual SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Constraints are ignored and the request sizes are returned as they are, so an
            // element with no requests measures as -1 by -1; Xamarin.Forms measures through the
            // platform renderer.
            return new SizeRequest(new Size(WidthRequest, HeightRequest));
        }

        protected void OnPropertyChangedEnabled()
        {
            OnPropertyChanged(nameof(IsEnabled));
        }

        public class FocusRequestArgs : EventArgs
        {
            public bool Focus { get; set; }

            public bool Result { get; set; }
        }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public bool IsFocused { get; }

        public VisualElement VisualElement { get; }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));

        private readonly ObservableCollection<IGestureRecognizer> _gestureRecognizers = new ObservableCollection<IGestureRecognizer>();

        public View()
        {
            _gestureRecognizers.CollectionChanged += (s, e) =>
            {
                foreach (var g in e.OldItems ?? new object[0])
                {
                    RemoveContextChild(g as Element);
                }
                foreach (var g in e.NewItems ?? new object[0])
                {
                    AddContextChild(g as Element);
                }
            };
        }

        public LayoutOptions HorizontalOptions
        {
            get { return (LayoutOptions)GetValue(HorizontalOptionsProperty); }
            set { SetValue(HorizontalOptionsProperty, value); }
        }

        public LayoutOptions VerticalOptions
        {
            get { return (LayoutOptions)GetValue(VerticalOptionsProperty); }
            set { SetValue(VerticalOptionsProperty, value); }
        }

        public Thickness Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }

        public IList<IGestureRecognizer> GestureRecognizers => _gestureRecognizers;
    }

    public interface IGestureRecognizer : INotifyPropertyChanged
    {
    }

    public class GestureRecognizer : Element, IGestureRecognizer
    {
    }

    public sealed class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; }
    }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty NumberOfTapsRequiredProperty = BindableProperty.Create(nameof(NumberOfTapsRequired), typeof(int), typeof(TapGestureRecognizer), 1);

        public event EventHandler Tapped;

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public int NumberOfTapsRequired
        {
            get { return (int)GetValue(NumberOfTapsRequiredProperty); }
            set { SetValue(NumberOfTapsRequiredProperty, value); }
        }

        /// <summary>Host hook: the user tapped <paramref name="sender"/>.</summary>
        public void SendTapped(View sender)
        {
            var command = Command;
            if (command != null && command.CanExecute(CommandParameter))
            {
                command.Execute(CommandParameter);
            }
            Tapped?.Invoke(sender, new TappedEventArgs(CommandParameter));
        }
    }

    public class Effect
    {
        public string ResolveId { get; protected set; }

        public Element Element { get; internal set; }

        public bool IsAttached => Element != null;
    }

    public class RoutingEffect : Effect
    {
        protected RoutingEffect(string effectId)
        {
            ResolveId = effectId;
        }
    }

    public interface IAttachedObject
    {
        void AttachTo(BindableObject bindable);

        void DetachFrom(BindableObject bindable);
    }

    public abstract class Behavior : BindableObject, IAttachedObject
    {
        internal Behavior(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        protected Type AssociatedType { get; }

        void IAttachedObject.AttachTo(BindableObject bindable)
        {
            // No check is made that the object matches AssociatedType, unlike Xamarin.Forms, which
            // throws InvalidOperationException. In this stub a mismatch for Behavior<T> surfaces
            // as an InvalidCastException from its cast.
            OnAttachedTo(bindable);
        }

        void IAttachedObject.DetachFrom(BindableObject bindable)
        {
            OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(BindableObject bindable)
        {
        }

        protected virtual void OnDetachingFrom(BindableObject bindable)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected virtual void OnAttachedTo(T bindable)
        {
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnDetachingFrom(T bindable)
        {
        }
    }
}
