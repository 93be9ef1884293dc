// Stand-in for Xamarin.Forms (not served here): layouts, content views, control templates and BindableLayout (nothing is measured or drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Imitates the Xamarin.Forms layout classes without measuring or drawing anything. Bindable
    /// properties store their values through BindableProperty, and the children collections pass
    /// every insert, replace, remove and clear on to the owner's logical children. Grid and
    /// AbsoluteLayout expose those same children through wrappers that first set attached row,
    /// column or bounds values. A content view that has a control template forwards its Content to
    /// each ContentPresenter found in the template tree. BindableLayout keeps one controller per
    /// Layout&lt;View&gt;, and that controller rebuilds the children from ItemsSource.
    /// </summary>
    internal sealed class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        private readonly Element _owner;

        public ElementCollection(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _owner.InsertLogicalChild(index, item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _owner.RemoveLogicalChild(item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            _owner.RemoveLogicalChild(old);
            _owner.InsertLogicalChild(index, item);
        }

        protected override void ClearItems()
        {
            var old = this.ToList();
            base.ClearItems();
            foreach (var item in old)
            {
                _owner.RemoveLogicalChild(item);
            }
        }
    }

    public interface ILayout
    {
        event EventHandler LayoutChanged;
    }

    public abstract class Layout : View, ILayout
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(Layout), false);
        public static readonly BindableProperty CascadeInputTransparentProperty = BindableProperty.Create(nameof(CascadeInputTransparent), typeof(bool), typeof(Layout), true);

        public event EventHandler LayoutChanged;

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public bool IsClippedToBounds
        {
            get { return (bool)GetValue(IsClippedToBoundsProperty); }
            set { SetValue(IsClippedToBoundsProperty, value); }
        }

        public bool CascadeInputTransparent
        {
            get { return (bool)GetValue(CascadeInputTransparentProperty); }
            set { SetValue(CascadeInputTransparentProperty, value); }
        }

        /// <summary>
        /// Here ForceLayout only raises LayoutChanged; in Xamarin.Forms it also runs the layout
        /// pass for the children again at the current size.
        /// </summary>
        public void ForceLayout()
        {
            LayoutChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// In Xamarin.Forms LayoutChildren is abstract, and each layout arranges its children in
        /// it. Here it is an empty virtual that StackLayout, Grid, AbsoluteLayout and FlexLayout do
        /// not override, so no child is ever positioned.
        /// </summary>
        protected virtual void LayoutChildren(double x, double y, double width, double height)
        {
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            LayoutChildren(Padding.Left, Padding.Top, width - Padding.HorizontalThickness, height - Padding.VerticalThickness);
            LayoutChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout<T> : Layout where T : View
    {
        private readonly ElementCollection<T> _children;

        protected Layout()
        {
            _children = new ElementCollection<T>(this);
            _children.CollectionChanged += (s, e) =>
            {
                foreach (T item in e.OldItems ?? new T[0])
                {
                    OnRemoved(item);
                }
                foreach (T item in e.NewItems ?? new T[0])
                {
                    OnAdded(item);
                }
            };
        }

        public IList<T> Children => _children;

        protected virtual void OnAdded(T view)
        {
        }

        protected virtual void OnRemoved(T view)
        {
        }
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackLayout), 6d);

        public StackOrientation Orientation
        {
            get { return (StackOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public double Spacing
        {
            get { return (double)GetValue(SpacingProperty); }
            set { SetValue(SpacingProperty, value); }
        }
    }

    public interface IDefinition
    {
        event EventHandler SizeChanged;
    }

    public sealed class RowDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((RowDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public event EventHandler SizeChanged;

        public GridLength Height
        {
            get { return (GridLength)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }
    }

    public sealed class ColumnDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((ColumnDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public event EventHandler SizeChanged;

        public GridLength Width
        {
            get { return (GridLength)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }
    }

    public class DefinitionCollection<T> : ObservableCollection<T> where T : IDefinition
    {
    }

    public sealed class RowDefinitionCollection : DefinitionCollection<RowDefinition>
    {
    }

    public sealed class ColumnDefinitionCollection : DefinitionCollection<ColumnDefinition>
    {
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new ColumnDefinitionCollection());

        private readonly GridList _gridChildren;

        public Grid()
        {
            _gridChildren = new GridList(this);
        }

        public new IGridList<View> Children => _gridChildren;

        public RowDefinitionCollection RowDefinitions
        {
            get { return (RowDefinitionCollection)GetValue(RowDefinitionsProperty); }
            set { SetValue(RowDefinitionsProperty, value); }
        }

        public ColumnDefinitionCollection ColumnDefinitions
        {
            get { return (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty); }
            set { SetValue(ColumnDefinitionsProperty, value); }
        }

        public double RowSpacing
        {
            get { return (double)GetValue(RowSpacingProperty); }
            set { SetValue(RowSpacingProperty, value); }
        }

        public double ColumnSpacing
        {
            get { return (double)GetValue(ColumnSpacingProperty); }
            set { SetValue(ColumnSpacingProperty, value); }
        }

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);

        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);

        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty);

        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);

        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty);

        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);

        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty);

        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        public interface IGridList<T> : IList<T> where T : View
        {
            void Add(View view, int left, int top);

            void Add(View view, int left, int right, int top, int bottom);

            void AddHorizontal(View view);

            void AddVertical(View view);
        }

        private sealed class GridList : IGridList<View>
        {
            private readonly Grid _grid;

            public GridList(Grid grid)
            {
                _grid = grid;
            }

            private IList<View> Inner => ((Layout<View>)_grid).Children;

            public View this[int index]
            {
                get { return Inner[index]; }
                set { Inner[index] = value; }
            }

            public int Count => Inner.Count;

            public bool IsReadOnly => false;

            public void Add(View item) => Inner.Add(item);

            public void Add(View view, int left, int top)
            {
                SetRow(view, top);
                SetColumn(view, left);
                Inner.Add(view);
            }

            /// <summary>
            /// Here the spans are clamped to at least 1 and there is no range check, so Add(v, 2,
            /// 2, 0, 1) gives a column span of 1. Xamarin.Forms throws ArgumentOutOfRangeException
            /// when left or top is negative, or when right or bottom is not greater than left or
            /// top.
            /// </summary>
            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetRow(view, top);
                SetColumn(view, left);
                SetRowSpan(view, Math.Max(1, bottom - top));
                SetColumnSpan(view, Math.Max(1, right - left));
                Inner.Add(view);
            }

            public void AddHorizontal(View view)
            {
                Add(view, Inner.Count == 0 ? 0 : Inner.Max(v => GetColumn(v) + GetColumnSpan(v)), 0);
            }

            public void AddVertical(View view)
            {
                Add(view, 0, Inner.Count == 0 ? 0 : Inner.Max(v => GetRow(v) + GetRowSpan(v)));
            }

            public void Clear() => Inner.Clear();

            public bool Contains(View item) => Inner.Contains(item);

            public void CopyTo(View[] array, int arrayIndex) => Inner.CopyTo(array, arrayIndex);

            public IEnumerator<View> GetEnumerator() => Inner.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => Inner.GetEnumerator();

            public int IndexOf(View item) => Inner.IndexOf(item);

            public void Insert(int index, View item) => Inner.Insert(index, item);

            public bool Remove(View item) => Inner.Remove(item);

            public void RemoveAt(int index) => Inner.RemoveAt(index);
        }
    }

    public class AbsoluteLayout : Layout<View>
    {
        public static readonly BindableProperty LayoutBoundsProperty = BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(AbsoluteLayout), new Rectangle(0, 0, -1, -1));
        public static readonly BindableProperty LayoutFlagsProperty = BindableProperty.CreateAttached("LayoutFlags", typeof(AbsoluteLayoutFlags), typeof(AbsoluteLayout), AbsoluteLayoutFlags.None);
        public static double AutoSize => -1;

        private readonly AbsoluteList _absoluteChildren;

        public AbsoluteLayout()
        {
            _absoluteChildren = new AbsoluteList(this);
        }

        public new IAbsoluteList<View> Children => _absoluteChildren;

        public static Rectangle GetLayoutBounds(BindableObject bindable) => (Rectangle)bindable.GetValue(LayoutBoundsProperty);

        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) => bindable.SetValue(LayoutBoundsProperty, bounds);

        public static AbsoluteLayoutFlags GetLayoutFlags(BindableObject bindable) => (AbsoluteLayoutFlags)bindable.GetValue(LayoutFlagsProperty);

        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) => bindable.SetValue(LayoutFlagsProperty, flags);

        public interface IAbsoluteList<T> : IList<T> where T : View
        {
            void Add(View view, Rectangle bounds, AbsoluteLayoutFlags flags = AbsoluteLayoutFlags.None);

            void Add(View view, Point position);
        }

        private sealed class AbsoluteList : Collection<View>, IAbsoluteList<View>
        {
            private readonly AbsoluteLayout _layout;

            public AbsoluteList(AbsoluteLayout layout) : base(((Layout<View>)layout).Children)
            {
                _layout = layout;
            }

            public void Add(View view, Rectangle bounds, AbsoluteLayoutFlags flags = AbsoluteLayoutFlags.None)
            {
                SetLayoutBounds(view, bounds);
                SetLayoutFlags(view, flags);
                Add(view);
            }

            public void Add(View view, Point position)
            {
                SetLayoutBounds(view, new Rectangle(position.X, position.Y, AutoSize, AutoSize));
                Add(view);
            }
        }
    }

    public class FlexLayout : Layout<View>
    {
        public static readonly BindableProperty DirectionProperty = BindableProperty.Create(nameof(Direction), typeof(FlexDirection), typeof(FlexLayout), FlexDirection.Row);
        public static readonly BindableProperty JustifyContentProperty = BindableProperty.Create(nameof(JustifyContent), typeof(FlexJustify), typeof(FlexLayout), FlexJustify.Start);
        public static readonly BindableProperty AlignContentProperty = BindableProperty.Create(nameof(AlignContent), typeof(FlexAlignContent), typeof(FlexLayout), FlexAlignContent.Stretch);
        public static readonly BindableProperty AlignItemsProperty = BindableProperty.Create(nameof(AlignItems), typeof(FlexAlignItems), typeof(FlexLayout), FlexAlignItems.Stretch);
        public static readonly BindableProperty WrapProperty = BindableProperty.Create(nameof(Wrap), typeof(FlexWrap), typeof(FlexLayout), FlexWrap.NoWrap);
        public static readonly BindableProperty BasisProperty = BindableProperty.CreateAttached("Basis", typeof(FlexBasis), typeof(FlexLayout), FlexBasis.Auto);
        public static readonly BindableProperty AlignSelfProperty = BindableProperty.CreateAttached("AlignSelf", typeof(FlexAlignSelf), typeof(FlexLayout), FlexAlignSelf.Auto);
        public static readonly BindableProperty GrowProperty = BindableProperty.CreateAttached("Grow", typeof(float), typeof(FlexLayout), 0f);
        public static readonly BindableProperty ShrinkProperty = BindableProperty.CreateAttached("Shrink", typeof(float), typeof(FlexLayout), 1f);
        public static readonly BindableProperty OrderProperty = BindableProperty.CreateAttached("Order", typeof(int), typeof(FlexLayout), 0);

        public FlexDirection Direction
        {
            get { return (FlexDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        public FlexJustify JustifyContent
        {
            get { return (FlexJustify)GetValue(JustifyContentProperty); }
            set { SetValue(JustifyContentProperty, value); }
        }

        public FlexAlignContent AlignContent
        {
            get { return (FlexAlignContent)GetValue(AlignContentProperty); }
            set { SetValue(AlignContentProperty, value); }
        }

        public FlexAlignItems AlignItems
        {
            get { return (FlexAlignItems)GetValue(AlignItemsProperty); }
            set { SetValue(AlignItemsProperty, value); }
        }

        public FlexWrap Wrap
        {
            get { return (FlexWrap)GetValue(WrapProperty); }
            set { SetValue(WrapProperty, value); }
        }

        public static FlexBasis GetBasis(BindableObject bindable) => (FlexBasis)bindable.GetValue(BasisProperty);

        public static void SetBasis(BindableObject bindable, FlexBasis value) => bindable.SetValue(BasisProperty, value);

        public static FlexAlignSelf GetAlignSelf(BindableObject bindable) => (FlexAlignSelf)bindable.GetValue(AlignSelfProperty);

        public static void SetAlignSelf(BindableObject bindable, FlexAlignSelf value) => bindable.SetValue(AlignSelfProperty, value);

        public static float GetGrow(BindableObject bindable) => (float)bindable.GetValue(GrowProperty);

        public static void SetGrow(BindableObject bindable, float value) => bindable.SetValue(GrowProperty, value);

        public static float GetShrink(BindableObject bindable) => (float)bindable.GetValue(ShrinkProperty);

        public static void SetShrink(BindableObject bindable, float value) => bindable.SetValue(ShrinkProperty, value);

        public static int GetOrder(BindableObject bindable) => (int)bindable.GetValue(OrderProperty);

        public static void SetOrder(BindableObject bindable, int value) => bindable.SetValue(OrderProperty, value);
    }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public double ScrollX { get; }

        public double ScrollY { get; }
    }

    [ContentProperty(nameof(Content))]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView), null,
            propertyChanged: (b, o, n) => ((ScrollView)b).ReplaceChild((View)o, (View)n));
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);

        public event EventHandler<ScrolledEventArgs> Scrolled;

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public ScrollOrientation Orientation
        {
            get { return (ScrollOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); }
            set { SetValue(HorizontalScrollBarVisibilityProperty, value); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        public double ScrollX { get; private set; }

        public double ScrollY { get; private set; }

        private void ReplaceChild(View oldView, View newView)
        {
            RemoveLogicalChild(oldView);
            AddLogicalChild(newView);
        }

        /// <summary>
        /// Here the offsets are stored at once, Scrolled is raised and an already completed task is
        /// returned, and animated is ignored. In Xamarin.Forms the platform renderer performs the
        /// scroll, and the task completes when the scroll finishes.
        /// </summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            ScrollX = x;
            ScrollY = y;
            Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Here the view scrolls to the element's own X and Y and ignores position; an element that
        /// is not a VisualElement gives 0,0. Xamarin.Forms works out the offset from where the
        /// element sits in the content and from the requested ScrollToPosition.
        /// </summary>
        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated)
        {
            var ve = element as VisualElement;
            return ScrollToAsync(ve?.X ?? 0, ve?.Y ?? 0, animated);
        }
    }

    public class TemplatedView : Layout
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedView), null,
            propertyChanged: (b, o, n) => ((TemplatedView)b).OnControlTemplateChanged((ControlTemplate)o, (ControlTemplate)n));

        private Element _templateRoot;

        public ControlTemplate ControlTemplate
        {
            get { return (ControlTemplate)GetValue(ControlTemplateProperty); }
            set { SetValue(ControlTemplateProperty, value); }
        }

        internal bool HasTemplate => _templateRoot != null;

        internal virtual void OnControlTemplateChanged(ControlTemplate oldValue, ControlTemplate newValue)
        {
            foreach (var child in LogicalChildren.ToList())
            {
                RemoveLogicalChild(child);
            }
            _templateRoot = newValue?.CreateContent() as Element;
            if (_templateRoot != null)
            {
                _templateRoot.TemplatedParent = this;
                AddLogicalChild(_templateRoot);
            }
            OnTemplateApplied();
        }

        internal virtual void OnTemplateApplied()
        {
        }

        internal IEnumerable<ContentPresenter> Presenters()
        {
            var stack = new Stack<Element>();
            if (_templateRoot != null)
            {
                stack.Push(_templateRoot);
            }
            while (stack.Count > 0)
            {
                var e = stack.Pop();
                if (e is ContentPresenter p)
                {
                    yield return p;
                    continue;
                }
                foreach (var c in e.LogicalChildren)
                {
                    stack.Push(c);
                }
            }
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) => ((ContentView)b).PlaceContent((View)o, (View)n));

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        private void PlaceContent(View oldView, View newView)
        {
            if (HasTemplate)
            {
                foreach (var presenter in Presenters())
                {
                    presenter.Content = newView;
                }
                return;
            }
            RemoveLogicalChild(oldView);
            AddLogicalChild(newView);
        }

        internal override void OnTemplateApplied()
        {
            var content = Content;
            if (content == null)
            {
                return;
            }
            if (content.Parent != null && content.Parent != this)
            {
                (content.Parent as ContentPresenter)?.ClearContent();
            }
            if (HasTemplate)
            {
                foreach (var presenter in Presenters())
                {
                    presenter.Content = content;
                }
            }
            else
            {
                AddLogicalChild(content);
            }
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPresenter : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPresenter), null,
            propertyChanged: (b, o, n) =>
            {
                var presenter = (ContentPresenter)b;
                presenter.RemoveLogicalChild((View)o);
                if (n is View view && view.Parent is Element oldParent && oldParent != presenter)
                {
                    oldParent.RemoveLogicalChild(view);
                }
                presenter.AddLogicalChild((View)n);
            });

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        internal void ClearContent()
        {
            RemoveLogicalChild(Content);
        }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame), Color.Default);
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);

        public Frame()
        {
            Padding = new Thickness(20);
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public Color OutlineColor
        {
            get { return BorderColor; }
            set { BorderColor = value; }
        }

        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        public float CornerRadius
        {
            get { return (float)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }

    public static class BindableLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.CreateAttached("ItemsSource", typeof(IEnumerable), typeof(BindableLayout), null,
            propertyChanged: (b, o, n) => Controller(b)?.SetSource((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.CreateAttached("ItemTemplate", typeof(DataTemplate), typeof(BindableLayout), null,
            propertyChanged: (b, o, n) => Controller(b)?.Rebuild());
        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.CreateAttached("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(BindableLayout), null,
            propertyChanged: (b, o, n) => Controller(b)?.Rebuild());
        private static readonly BindableProperty ControllerProperty = BindableProperty.CreateAttached("BindableLayoutController", typeof(LayoutController), typeof(BindableLayout), null);

        public static IEnumerable GetItemsSource(BindableObject b) => (IEnumerable)b.GetValue(ItemsSourceProperty);

        public static void SetItemsSource(BindableObject b, IEnumerable value) => b.SetValue(ItemsSourceProperty, value);

        public static DataTemplate GetItemTemplate(BindableObject b) => (DataTemplate)b.GetValue(ItemTemplateProperty);

        public static void SetItemTemplate(BindableObject b, DataTemplate value) => b.SetValue(ItemTemplateProperty, value);

        public static DataTemplateSelector GetItemTemplateSelector(BindableObject b) => (DataTemplateSelector)b.GetValue(ItemTemplateSelectorProperty);

        public static void SetItemTemplateSelector(BindableObject b, DataTemplateSelector value) => b.SetValue(ItemTemplateSelectorProperty, value);

        private static LayoutController Controller(BindableObject b)
        {
            if (!(b is Layout<View> layout))
            {
                return null;
            }
            var controller = (LayoutController)b.GetValue(ControllerProperty);
            if (controller == null)
            {
                controller = new LayoutController(layout);
                b.SetValue(ControllerProperty, controller);
            }
            return controller;
        }

        internal static View CreateItemView(object item, DataTemplate template, BindableObject container)
        {
            var selected = template?.Select(item, container);
            object content = selected?.CreateContent();
            if (content is ViewCell cell)
            {
                content = cell.View;
            }
            // Here template content that is neither a View nor a ViewCell falls back to a Label
            // showing the item, and a ViewCell is unwrapped to its View. Xamarin.Forms casts the
            // created content straight to View.
            var view = content as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            return view;
        }

        private sealed class LayoutController
        {
            private readonly Layout<View> _layout;
            private IEnumerable _source;

            public LayoutController(Layout<View> layout)
            {
                _layout = layout;
            }

            public void SetSource(IEnumerable oldSource, IEnumerable newSource)
            {
                if (oldSource is INotifyCollectionChanged oldNcc)
                {
                    oldNcc.CollectionChanged -= OnCollectionChanged;
                }
                _source = newSource;
                if (newSource is INotifyCollectionChanged ncc)
                {
                    ncc.CollectionChanged += OnCollectionChanged;
                }
                Rebuild();
            }

            private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                Rebuild();
            }

            /// <summary>
            /// Here every change to the source clears all item views and creates them again.
            /// Xamarin.Forms applies each add, remove, move or replace to the matching children,
            /// and rebuilds everything only on a reset.
            /// </summary>
            public void Rebuild()
            {
                _layout.Children.Clear();
                if (_source == null)
                {
                    return;
                }
                var template = (DataTemplate)GetItemTemplateSelector(_layout) ?? GetItemTemplate(_layout);
                foreach (var item in _source.Cast<object>().ToList())
                {
                    _layout.Children.Add(CreateItemView(item, template, _layout));
                }
            }
        }
    }
}
