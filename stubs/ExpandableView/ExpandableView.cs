// Stand-in for ExpandableView (not served here): a stack showing its primary view, and below it the secondary view made from
// its template while expanded.
using System;
using Xamarin.Forms;

namespace Expandable
{
    public enum ExpandStatus
    {
        Collapsing,
        Collapsed,
        Expanding,
        Expanded
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(ExpandStatus status)
        {
            Status = status;
        }

        public ExpandStatus Status { get; }
    }

    public class ExpandableView : StackLayout
    {
        public static readonly BindableProperty PrimaryViewProperty =
            BindableProperty.Create(nameof(PrimaryView), typeof(View), typeof(ExpandableView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((ExpandableView)bindable).SetPrimaryView((View)oldValue, (View)newValue));

        public static readonly BindableProperty SecondaryViewTemplateProperty =
            BindableProperty.Create(nameof(SecondaryViewTemplate), typeof(DataTemplate), typeof(ExpandableView), null);

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpandableView), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExpandableView)bindable).Toggle((bool)newValue));

        private View _secondaryView;

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        public View PrimaryView
        {
            get { return (View)GetValue(PrimaryViewProperty); }
            set { SetValue(PrimaryViewProperty, value); }
        }

        public DataTemplate SecondaryViewTemplate
        {
            get { return (DataTemplate)GetValue(SecondaryViewTemplateProperty); }
            set { SetValue(SecondaryViewTemplateProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private void SetPrimaryView(View oldView, View newView)
        {
            if (oldView != null)
            {
                Children.Remove(oldView);
            }
            if (newView != null)
            {
                Children.Insert(0, newView);
            }
        }

        /// <summary>
        /// Raises Expanding then Expanded, or Collapsing then Collapsed, at once with no animation
        /// between them as the real control has, and builds a fresh secondary view from the
        /// template on every expand.
        /// </summary>
        private void Toggle(bool expand)
        {
            if (expand)
            {
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(ExpandStatus.Expanding));
                _secondaryView = SecondaryViewTemplate?.CreateContent() as View;
                if (_secondaryView != null)
                {
                    Children.Add(_secondaryView);
                }
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(ExpandStatus.Expanded));
            }
            else
            {
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(ExpandStatus.Collapsing));
                if (_secondaryView != null)
                {
                    Children.Remove(_secondaryView);
                    _secondaryView = null;
                }
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(ExpandStatus.Collapsed));
            }
        }
    }
}
