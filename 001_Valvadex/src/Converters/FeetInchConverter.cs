/*
 * Turns a nullable length in metres into display text: a dash when it is missing, a feet-and-inch
 * string for imperial users, or a whole number for metric users.
 */
using System;
using System.Globalization;
using Valvadex.Support.Math;
using Xamarin.Forms;
using Valvadex.Services.Preferences;

namespace Valvadex.Converters
{
    public class FeetInchConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var parameterString = (string)parameter;

            var val = (double?)value;
            if (val == null) return " - ";

            // On the metric path, the "Centimeter" parameter rounds metres times 100, so 1.234
            // becomes "123". Any other parameter truncates the metres toward zero, so 1.9 becomes
            // "1".
            if (!PreferencesHelper.IsMetric)
            {
                Distance distance = new Distance((double)val);
                return distance.ToFeetInchString();
            }
            else if (parameterString == "Centimeter")
                return ((int)Math.Round((double)val * 100)).ToString();
            else
                return ((int)val).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
