/*
 * Declares a wheel-style picker made only of bindable properties: the items, the selected position
 * and the text size. Nothing in this class draws the view.
 */
using System.Collections;
using Xamarin.Forms;

namespace Valvadex.UserControls
{
    /// <summary>
    /// 휠 모양의 항목 선택
    /// </summary>
    public class PickerView : View
    {
        /// <summary>
        /// Typed as IList so items can be reached by index, which is the position SelectedIndex
        /// holds.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(PickerView), null);
        /// <summary>
        /// SelectedIndex is -1 until set. It binds two-way by default, so a selection made in the
        /// control flows back to the bound view model.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(PickerView), -1, BindingMode.TwoWay);
        /// <summary>
        /// FontSize is -1 until a value is set.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(PickerView), -1d);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
    }
}
