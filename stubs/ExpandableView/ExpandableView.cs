// Stand-in for ExpandableView (not served here): a stack whose secondary view is made from its template while expanded.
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
        public static readonly BindableProperty SecondaryViewTemplateProperty =
            BindableProperty.Create(nameof(SecondaryViewTemplate), typeof(DataTemplate), typeof(ExpandableView), null);

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpandableView), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExpandableView)bindable).Toggle((bool)newValue));

        private View _secondaryView;

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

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
