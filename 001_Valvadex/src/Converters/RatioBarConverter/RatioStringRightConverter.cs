/*
 * Formats the right share of a ratio bar as a whole-number percent string from the left share's
 * ratio.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Valvadex.Converters.RatioBarConverter
{
    /// <summary>
    /// 0 ~ 1 비율 (왼쪽 몫) 에서 오른쪽 몫의 퍼센트 문자열
    /// </summary>
    public class RatioStringRightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var ratio = System.Convert.ToDouble(value);
            // The right share is 1 − ratio, so 0.125 shows "88%" here beside the left label's
            // "12%".
            return $"{System.Math.Round((1 - ratio) * 100)}%";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
