/*
 * Builds a history-card label from a DateTime: the full month name, the day number with a
 * localized postfix, a bar, then a 12-hour time with a lowercase AM/PM designator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    public class HistoryCardDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var _date = (DateTime)value;
            var currentCulture = Thread.CurrentThread.CurrentUICulture;

            var parameters = new List<string>();
            // ex) May 16th | 08:32am

            parameters.Add($"{_date:MMMM}");  // 달 이름
            parameters.Add(_date.Day + TextResources.TextResource.Common_UnitDatePostfix);//일자 
            parameters.Add(" | ");
            parameters.Add($"{_date:hh:mm}" + $"{_date:tt}".ToLower());// 시간
            // Joining with spaces puts one space on each side of the " | " item, so the bar ends
            // up with two spaces on each side. The month name and designator follow the current
            // culture.
            return string.Join(" ", parameters);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
