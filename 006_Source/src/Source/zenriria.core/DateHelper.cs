/*
 * Turns an event's start and optional end into display text, with dates as "ddd d MMM yyyy" in the
 * current culture and times as 24-hour "HH:mm". ParseDate picks a form from three things: whether
 * there is an end, whether it falls on the start's day, and whether each side is a whole day.
 */
using System;
using System.Globalization;

namespace Zenriria.Core
{
    public static class DateHelper
    {
        public static string ParseDate(DateTime start, DateTime? end, bool startDay, bool endDay)
        {
            var result = startDay ? ParseDateTime(start, true) : ParseDateTime(start);
            if (!end.HasValue)
            {
                return result;
            }

            if (end.Value.Date == start.Date)
            {
                // On a single day, a whole-day start shows only the date and endDay is ignored;
                // otherwise a start at 09:00 and an end at 17:00 give "<date> 09:00 - 17:00".
                return startDay ? result : string.Format("{0} - {1}", result, ParseTime(end.Value, true));
            }

            return string.Format("{0} - {1}", result, endDay ? ParseDateTime(end.Value, true) : ParseDateTime(end.Value));
        }

        public static string ParseDateTime(DateTime dateTime, bool onlyDate = false)
        {
            var date = dateTime.ToString("ddd d MMM yyyy", CultureInfo.CurrentCulture);
            return onlyDate ? date : string.Format("{0} {1}", date, ParseTime(dateTime, true));
        }

        public static string ParseTime(DateTime dateTime, bool onlyTime)
        {
            var time = dateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
            // With onlyTime false this gives the same text as ParseDateTime with its time.
            return onlyTime ? time : string.Format("{0} {1}", ParseDateTime(dateTime, true), time);
        }

        public static bool IsDate1SmallerThanDate2(DateTime date1, DateTime date2)
        {
            return date1 < date2;
        }
    }
}
