/*
 * Inverts a bool in both directions. A null value throws on unboxing, and any other non-bool value
 * throws InvalidCastException.
 */
using System;
using Xamarin.Forms;

namespace Valvadex.Core.Converters
{
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        => !(bool)value;

    }
}
