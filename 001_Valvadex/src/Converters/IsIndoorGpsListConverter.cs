/*
 * Turns a run's location list into a bool for XAML bindings, true when there are no locations.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    /// <summary>
    /// GPS 위치 목록이 비어 있으면 (실내 러닝) true
    /// </summary>
    public class IsIndoorGpsListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an IEnumerable, null included, counts as indoor. Otherwise a
            // single MoveNext shows whether at least one location exists, without walking the
            // whole list.
            return !(value is IEnumerable list) || !list.GetEnumerator().MoveNext();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
