/*
 * Formats a nullable float weight in kilograms. It shows a dash when the weight is missing, the
 * raw value with a "kg" suffix for metric users, and a rounded pound count with no suffix
 * otherwise.
 */
using System;
using System.Globalization;
using Valvadex.Services.Preferences;
using Valvadex.Support.Math;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    public class KilogramPoundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (float?)value;
            if (val == null) return " - ";

            if (PreferencesHelper.IsMetric)
            {
                return (string)(value != null ? value.ToString() : null) + "kg";
            }
            else
            {
                Weight weight = new Weight((float)val);
                // The "###" custom format has no required digits, so a weight that rounds to 0 lb
                // shows as an empty string.
                return Math.Round(weight.ToPound()).ToString("###");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
