/*
 * Formats a speed value, wrapped in the Speed type, as kilometres or miles per hour depending on
 * PreferencesHelper.IsMetric, with the decimal count taken from the binding parameter.
 */
using System;
using System.Globalization;
using Valvadex.Support.Math;
using Valvadex.TextResources;
using Xamarin.Forms;
using Valvadex.Services.Preferences;

namespace Valvadex.Converters
{
    public class SpeedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No parameter means "n0", which shows whole numbers with group separators; "1" would
            // show one decimal. The value must be a boxed double.
            var format = parameter == null ? "0" : (string)parameter;
            var speed = new Speed((double)value);
            if (PreferencesHelper.IsMetric)
            {
                return speed.ToKph().ToString("n" + format) + TextResource.Common_UnitKilometerPerHour;
            }
            else
            {
                return speed.ToMiph().ToString("n" + format) + TextResource.Common_UnitMilePerHour;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
