/*
 * Formats a distance given in metres as a grouped number with a kilometre or mile suffix. The unit
 * comes from the stored IsMetric preference, which is metric when unset, and the decimal count
 * comes from the binding parameter.
 */
using System;
using System.Globalization;
using Valvadex.Support.Math;
using Valvadex.TextResources;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Valvadex.Converters
{
    public class DistanceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no parameter the format is "n0". A parameter of "2" gives "n2", which shows two
            // decimals with group separators. The value must be a boxed double.
            var format = parameter == null ? "0" : (string)parameter;
            var distance = Distance.FromMeter((double) value);

            if (Preferences.Get("IsMetric", true))
            {
                return distance.ToKiloMeter().ToString("n" + format) + TextResource.Common_UnitKilometer;
            }
            else
            {
                return distance.ToMiles().ToString("n" + format) + TextResource.Common_UnitMile;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
