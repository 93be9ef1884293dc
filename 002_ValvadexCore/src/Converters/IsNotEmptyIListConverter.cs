/*
 * Opposite of the empty-list check. It yields true only for an IList holding at least one item;
 * null and any non-IList value give false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Valvadex.Core.Converters
{
    public class IsNotEmptyIListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var list = value as IList;
            return list != null && list.Count != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
