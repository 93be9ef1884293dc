/*
 * Same epoch-millisecond conversions for DateTimeOffset, where subtraction compares UTC instants,
 * so any offset is honoured.
 */
using System;

namespace Valvadex.Support.Extensions
{
    public static class DateTimeOffsetExtension
    {
        public static readonly DateTimeOffset Origin = new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero);

        public static long ToPosixMill(this DateTimeOffset time)
        {
            return (long) (time.Subtract(Origin)).TotalMilliseconds;
        }

        /// <summary>
        /// Not an extension, so call it through the class; the result has zero offset.
        /// </summary>
        public static DateTimeOffset FromPosixMill(long timeInMills)
        {
            return Origin.AddMilliseconds(timeInMills);
        }

        /// <summary>
        /// Returns the clock time with Kind Unspecified, dropping the offset.
        /// </summary>
        public static DateTime ToDateTimeOffset(this DateTimeOffset time)
        {
            return time.DateTime;
        }
    }
}
