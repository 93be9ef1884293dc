/*
 * Bold title above a DatePicker, with Date kept in step both ways between the page's binding and
 * the inner picker.
 */
using System;
using Xamarin.Forms;

namespace Valvadex.UIComponents
{
    /// <summary>
    /// 제목이 붙은 날짜 선택
    /// </summary>
    public class TitledDatePicker : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(TitledDatePicker), null);
        /// <summary>
        /// The DateTime.Today default is read once, when this static property is created. It is
        /// therefore the date the type was first used, not the current day.
        /// </summary>
        public static readonly BindableProperty DateProperty =
            BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(TitledDatePicker), DateTime.Today, BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(TitledDatePicker), null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public DateTime Date
        {
            get => (DateTime)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public TitledDatePicker()
        {
            var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            var datePicker = new DatePicker();
            // TwoWay here and on DateProperty lets a date picked in the inner picker flow back
            // into Date and on to whatever is bound to it.
            datePicker.SetBinding(DatePicker.DateProperty, new Binding(nameof(Date), BindingMode.TwoWay, source: this));
            Content = new StackLayout { Children = { titleLabel, datePicker } };
        }
    }
}
