/*
 * Converts a per-kilometre pace TimeSpan into the unit chosen in preferences for display.
 */
using System;
using System.Globalization;
using Valvadex.Services.Preferences;
using Xamarin.Forms;

namespace Valvadex.Converters
{
    /// <summary>
    /// km 당 페이스를 설정 단위 (km / mile) 의 페이스로
    /// </summary>
    public class PaceUnitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pace = (TimeSpan)value;
            // Pace is time per distance, so a mile pace is the km pace times 1.609344 km per mile.
            // For example, 5:00/km becomes about 8:03/mile.
            return PreferencesHelper.IsMetric ? pace : TimeSpan.FromTicks((long)(pace.Ticks * 1.609344));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
