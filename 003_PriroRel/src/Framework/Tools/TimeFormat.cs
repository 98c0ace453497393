using System;
using System.Globalization;

namespace Tools
{
    /// <summary>
    /// Times of day and durations as the user reads them.
    /// </summary>
    public static class TimeFormat
    {
        /// <summary>
        /// In the user's long time format, as a time of day: "21:05:00" (or "9:05:00 PM").
        /// </summary>
        public static string LongTimeStringLocal(TimeSpan t)
        {
            return DateTime.Today.Add(t).ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Hours, minutes and seconds on the 24-hour clock: "1:30:00".
        /// </summary>
        public static string LongTimeStringLocal24(TimeSpan t)
        {
            return ((int)t.TotalHours).ToString(CultureInfo.InvariantCulture) + t.ToString(@"\:mm\:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Minutes and seconds: "12:05".
        /// </summary>
        public static string DurationStringMinAndSeconds(TimeSpan t)
        {
            return ((int)t.TotalMinutes).ToString(CultureInfo.InvariantCulture) + t.ToString(@"\:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The hours only when there are any: "12:05", "1:30:00".
        /// </summary>
        public static string FlexTimeStringLocal(TimeSpan t)
        {
            return t < TimeSpan.FromHours(1) ? DurationStringMinAndSeconds(t) : LongTimeStringLocal24(t);
        }
    }
}
