// The maker's Shared.Core extension methods that the core calls (the Shared library isn't in the first commit).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Shared.Models.Event.Date;

namespace Shared.Core.Extensions
{
    public static class EnumExtensions
    {
        public static T GetAttribute<T>(this Enum value) where T : Attribute =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<T>();

        /// <summary>The next declared value, the last one staying last.</summary>
        public static T Next<T>(this T value) where T : struct, Enum
        {
            var values = (T[])Enum.GetValues(typeof(T));
            var index = Array.IndexOf(values, value);
            return values[Math.Min(index + 1, values.Length - 1)];
        }

        public static T Previous<T>(this T value) where T : struct, Enum
        {
            var values = (T[])Enum.GetValues(typeof(T));
            var index = Array.IndexOf(values, value);
            return values[Math.Max(index - 1, 0)];
        }
    }

    public static class StringExtensions
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        public static bool IsValidEmailAddress(this string value) => !string.IsNullOrWhiteSpace(value) && EmailPattern.IsMatch(value.Trim());

        /// <summary>The initials shown in an avatar: the first letters of the first and last word.</summary>
        public static string GetAvatarText(this string name)
        {
            var words = (name ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            var text = words.Length == 1 ? words[0].Substring(0, 1) : words[0].Substring(0, 1) + words[words.Length - 1].Substring(0, 1);
            return text.ToUpperInvariant();
        }
    }

    public static class ObjectExtensions
    {
        public static T ToEnum<T>(this object value) where T : struct, Enum =>
            value is T typed ? typed : (T)Enum.Parse(typeof(T), value.ToString(), true);
    }

    public static class DateTimeExtensions
    {
        public static string FormatTime(this DateTime value) => value.ToString("HH:mm", CultureInfo.CurrentCulture);

        public static string FormatDateTime(this DateTime value, bool withYear) =>
            value.ToString(withYear ? "d MMM yyyy HH:mm" : "d MMM HH:mm", CultureInfo.CurrentCulture);

        /// <summary>The week day of the month's first day.</summary>
        public static DayOfWeek GetFirstDayOfWeekOfMonth(this DateTime value) => new DateTime(value.Year, value.Month, 1).DayOfWeek;

        /// <summary>The first day shown in a month grid: the start of the week holding the 1st.</summary>
        private static DateTime GetFirstDayOfGrid(DateTime value)
        {
            var offset = ((int)value.GetFirstDayOfWeekOfMonth() - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
            return new DateTime(value.Year, value.Month, 1).AddDays(-offset);
        }

        public static int GetAmountOfWeeksOfMonth(this DateTime value)
        {
            var start = GetFirstDayOfGrid(value);
            var last = new DateTime(value.Year, value.Month, DateTime.DaysInMonth(value.Year, value.Month));
            return (int)Math.Ceiling(((last - start).TotalDays + 1) / 7);
        }

        /// <summary>The days of a month grid, whole weeks from the week of the 1st to the week of the last day.</summary>
        public static List<DateTime> GetListOfDaysOfMonthIncludingWeeks(this DateTime value)
        {
            var start = GetFirstDayOfGrid(value);
            return Enumerable.Range(0, value.GetAmountOfWeeksOfMonth() * 7).Select(i => start.AddDays(i)).ToList();
        }

        /// <summary>The first day of each month from this one up to and including the month of end.</summary>
        public static List<DateTime> GetListOfAllDatesVisible(this DateTime value, DateTime end)
        {
            var months = new List<DateTime>();
            for (var month = new DateTime(value.Year, value.Month, 1); month <= end; month = month.AddMonths(1))
                months.Add(month);
            return months;
        }
    }

    public static class ListExtensions
    {
        /// <summary>The date after this one in start order, or null at the last.</summary>
        public static EventDate Next(this IEnumerable<EventDate> dates, EventDate date)
        {
            var ordered = dates.Where(d => !d.Delete).OrderBy(d => d.StartDateTime).ToList();
            var index = ordered.IndexOf(date);
            return index >= 0 && index + 1 < ordered.Count ? ordered[index + 1] : null;
        }

        public static int FindIndex<T>(this ObservableCollection<T> items, Predicate<T> match)
        {
            for (var i = 0; i < items.Count; i++)
                if (match(items[i]))
                    return i;
            return -1;
        }

        public static void ForEach<T>(this ObservableCollection<T> items, Action<T> action)
        {
            foreach (var item in items.ToList())
                action(item);
        }
    }
}
