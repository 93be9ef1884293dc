/*
 * Appends the unit text passed as the binding parameter directly after the string value, with no
 * separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    public class UnitTypeStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Value and parameter must be strings or null. Anything else throws on these casts,
            // while a null joins as empty text.
            var DV = (string)value;
            var UnitType = (string)parameter;

            var currentCulture = Thread.CurrentThread.CurrentUICulture;

            var parameters = new List<string>();

            parameters.Add(DV);
            parameters.Add(UnitType);

            // ex) [ 통 + 걸음 ] = [ 통걸음 ]
            return string.Join("",parameters);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
