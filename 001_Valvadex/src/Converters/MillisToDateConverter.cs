/*
 * Converts a boxed long count of milliseconds since the Unix epoch into a DateTime of unspecified
 * kind; 86,400,000 gives midnight one day after the epoch.
 */
using System;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    public class MillisToDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var timespan = TimeSpan.FromMilliseconds((long)value);
            return new DateTime(1970,1,1) + timespan;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
