/*
 * Binding converter that returns true only for a boxed int above zero; zero, negatives and null
 * give false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    public class IsNotZeroNumberConverter : IValueConverter
    {
        public IsNotZeroNumberConverter()
        {
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is neither an int nor null fails this cast with an
            // InvalidCastException.
            var val = (int?)value;
            if (val > 0 && val != null)
                return true;

            else return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
