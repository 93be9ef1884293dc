/*
 * Formats a float binding as text, with the number of decimals taken from the converter parameter,
 * and shows a dash placeholder when the value is missing or NaN.
 */
using System;
using Xamarin.Forms;

namespace Valvadex.Core.Converters
{
    class DecimalPointConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var fValue = value as float?;
            // A null parameter means zero decimals. A non-numeric string makes int.Parse throw.
            var decimalPoint = int.Parse((string)parameter ?? "0");

            if (!fValue.HasValue || float.IsNaN(fValue.Value)) return "  -  ";
            
            // The "n" format adds group separators from the current thread culture, so 1234.567f
            // with parameter "2" gives "1,234.57" under en-US.
            return fValue.Value.ToString($"n{decimalPoint}");

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
