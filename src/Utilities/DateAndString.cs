using System;
using System.Globalization;

namespace Utilities
{
    public class DateAndString
    {
        /// <summary>
        /// That date at the time "HHmm".
        /// </summary>
        public static DateTime TimeStringToDate(DateTime date, string time)
        {
            return date.Date + DateTime.ParseExact(time, "HHmm", CultureInfo.InvariantCulture).TimeOfDay;
        }

        /// <summary>
        /// The date and time that the text states in the invariant culture ("2026-12-01 10:30").
        /// </summary>
        public static DateTime TimeStringToDate(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
