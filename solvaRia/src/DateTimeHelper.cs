/*
 * Rounds a DateTime down to a multiple of a TimeSpan; a zero span returns it unchanged.
 */
using System;

namespace solvaRia
{
    static class DateTimeHelper
    {
        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero) return dateTime;
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }
    }
}
