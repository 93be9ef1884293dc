/*
 * Formats a pace, taken as time per kilometre, as minutes and seconds with apostrophe marks. It
 * converts to time per mile when the IsMetric preference, which defaults to true, is off.
 */
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    public class PaceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pace = (TimeSpan)value;
            string ret;
            if (Preferences.Get("IsMetric", true))
            {
                ret = TimeSpan.FromTicks(pace.Ticks).ToString("mm\\'ss\\'\\'") + "/km";
            }
            else
            {
                // Ticks are scaled by 1.609 kilometres per mile, so 5:30/km becomes 530.97 seconds
                // and shows as "08'50''/mi". Seconds are truncated, and the mm field wraps at 60,
                // dropping any hours.
                ret = TimeSpan.FromTicks((long)(pace.Ticks * 1.609f)).ToString("mm\\'ss\\'\\'") + "/mi";
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
