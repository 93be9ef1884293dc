/*
 * Maps a timestamp to a text color for XAML bindings: one of three fixed hex colors chosen by the
 * local hour, or Gray when the value is not a DateTime.
 */
using System;
using Xamarin.Forms;

namespace Valvadex.Core.Converters
{
    public class DateTimeToColorConverter : IValueConverter
    {
        public DateTimeToColorConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var time = value as DateTime?;

            if (!time.HasValue) return Xamarin.Forms.Color.Gray;

            // A Utc or Unspecified time is shifted to the device time zone before the hour is
            // read. A Local time is kept as it is.
            var localTime = time.Value.ToLocalTime();

            var hour = localTime.Hour;

            // The bands are half-open. Hours 5 to 10 take the first color, 11 to 18 the second,
            // and 19 to 4 fall through to the last, so 18:59 gets the second color and 19:00 the
            // third.
            if (5 <= hour && hour < 11) return Color.FromHex("#007aff");
            if (11 <= hour && hour < 19) return Color.FromHex("#ff9500");
            return Color.FromHex("#ff2a56");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
