/*
 * Converts between DateTime and Unix epoch milliseconds, and from DateTime to DateTimeOffset.
 */
using System;

namespace Valvadex.Support.Extensions
{
    public static class DateTimeExtension
    {
        public static readonly DateTime Origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Subtraction ignores Kind, so local times count as UTC; fractions truncate toward zero.
        /// </summary>
        public static long ToPosixMill(this DateTime time)
        {
            return (long) (time.Subtract(Origin)).TotalMilliseconds;
        }

        /// <summary>
        /// Result has Kind Utc.
        /// </summary>
        public static DateTime FromPosixMill(this long timeInMills)
        {
            return Origin.AddMilliseconds(timeInMills);
        }

        public static DateTimeOffset ToDateTimeOffset(this DateTime time)
        {
            return time;
        }
    }
}
