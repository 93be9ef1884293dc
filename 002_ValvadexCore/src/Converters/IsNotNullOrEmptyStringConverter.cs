/*
 * Yields true when the bound value is a string with at least one character that is not whitespace.
 */
using System;
using Xamarin.Forms;

namespace Valvadex.Core.Converters
{
    public class IsNotNullOrEmptyStringConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str = value as string;
            // Trim makes a string such as "  " count as empty. A value that is not a string
            // becomes null and gives false.
            return !string.IsNullOrEmpty(str?.Trim());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
