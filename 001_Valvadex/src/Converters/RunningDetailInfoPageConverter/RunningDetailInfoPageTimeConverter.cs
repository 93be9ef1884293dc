/*
 * Formats a run's start time as the clock text in the running detail header.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Valvadex.Converters.RunningDetailInfoPageConverter
{
    /// <summary>
    /// 러닝 상세 헤더의 시각 문자열
    /// </summary>
    public class RunningDetailInfoPageTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // "t" is the culture's short time pattern, with hours and minutes but no seconds. A
            // value that is not a DateTime throws at the cast.
            return ((DateTime)value).ToString("t", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
