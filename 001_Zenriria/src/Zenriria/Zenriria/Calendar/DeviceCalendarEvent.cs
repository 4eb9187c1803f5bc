/*
 * Holds one date of the calendar grid, from a Zenriria event or from the device's calendar
 * provider, together with its column layout. SortCalendarEvents groups overlapping dates into
 * clusters and passes each cluster to SetColumns, which writes Column, TotalColumnsCount and
 * RowGravity onto the objects themselves. Equality ignores these layout fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Zenriria.Model;

namespace Zenriria.Calendar
{
	/// <summary>
	/// A date shown in the calendar: a date of the event being edited, an occurrence of the user's Zenriria events
	/// or an event of the device's calendars, with its place in the grid.
	/// </summary>
	public class DeviceCalendarEvent
	{
		public DeviceDateId Type;
		public string Title;
		public DateTime StartDate;
		public DateTime EndDate;
		public int BackgroundResource;
		public Color? Color;
		public bool IsWholeDayEvent;
		public bool IsLongerThanOneDay;
		/// <summary>
		/// Column is 1-based among the TotalColumnsCount columns of its cluster; SetColumns sets
		/// both.
		/// </summary>
		public int TotalColumnsCount;
		public int Column;
		public int Row;
		public int RowGravity;
		public bool IsLatestDateInColumn;
		public bool IsVisible = true;

		public DeviceCalendarEvent(DeviceDateId type, string title, DateTime startDate, DateTime? endDate, int backgroundResource, int calendarColor, bool isWholeDayEvent)
		{
			Type = type;
			Title = title ?? "";
			StartDate = startDate;
			// A missing end, or an end before the start, becomes the start, which gives a date of
			// zero length.
			EndDate = endDate == null || endDate < startDate ? startDate : endDate.Value;
			BackgroundResource = backgroundResource;
			IsWholeDayEvent = isWholeDayEvent;
		}

		public DeviceCalendarEvent(DateTime startDate, DateTime endDate) : this(DeviceDateId.device, "", startDate, endDate, 0, 0, false) { }

		// the length in hours
		public int DateLength
		{
			// Whole hours, truncated: 09:00 to 10:45 gives 1.
			get { return (int)(EndDate - StartDate).TotalHours; }
		}

		public DeviceCalendarEvent Copy()
		{
			// Every field is a value or a string, so moving the copy in the grid leaves the
			// original unchanged.
			return (DeviceCalendarEvent)MemberwiseClone();
		}

		public override bool Equals(object obj)
		{
			var other = obj as DeviceCalendarEvent;
			return other != null && other.Type == Type && other.Title == Title && other.StartDate == StartDate && other.EndDate == EndDate && other.IsWholeDayEvent == IsWholeDayEvent;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Type, Title, StartDate, EndDate);
		}

		public static DeviceCalendarEvent CreateNewDeviceCalendarEvent(EventDate date, EventDetail eventDetail, Activity activity)
		{
			// Without an end, a whole-day date ends at 23:59:59 of its start day, and any other
			// date one hour after its start, so 14:00 ends at 15:00.
			var end = date.EndDateTime ?? (date.StartDay ? date.StartDateTime.Date.AddDays(1).AddSeconds(-1) : date.StartDateTime.AddHours(1));
			return new DeviceCalendarEvent(DeviceDateId.zenriria, eventDetail.Title, date.StartDateTime, end, Resource.Drawable.rounded_calendar_time_back_selected, 0, date.StartDay);
		}

		public static bool GetIsEventLongerThanOneDay(DeviceCalendarEvent e)
		{
			// A whole-day date that ends at midnight counts as ending the day before. So 00:00 to
			// the next 00:00 is one day, while a timed date from 22:00 to 01:00 the next day is
			// longer.
			var lastMoment = e.IsWholeDayEvent && e.EndDate.TimeOfDay == TimeSpan.Zero && e.EndDate > e.StartDate ? e.EndDate.AddSeconds(-1) : e.EndDate;
			return lastMoment.Date > e.StartDate.Date;
		}

		// the events of the device's calendars that overlap the period
		public static List<DeviceCalendarEvent> GetDeviceCalendarEvents(DateTime start, DateTime end, Context context)
		{
			var result = new List<DeviceCalendarEvent>();
			string[] projection = { CalendarContract.Events.InterfaceConsts.Title, CalendarContract.Events.InterfaceConsts.Dtstart,
				CalendarContract.Events.InterfaceConsts.Dtend, CalendarContract.Events.InterfaceConsts.AllDay };
			var cursor = context.ContentResolver.Query(CalendarContract.Events.ContentUri, projection, null, null, null);
			if (cursor == null)
				return result;
			for (bool row = cursor.MoveToFirst(); row; row = cursor.MoveToNext()) {
				var allDay = cursor.GetLong(3) == 1;
				// All-day rows keep their UTC clock time, so the day does not shift with the time
				// zone; timed rows are converted to local time.
				var eventStart = allDay ? DateTimeOffset.FromUnixTimeMilliseconds(cursor.GetLong(1)).DateTime : DateTimeOffset.FromUnixTimeMilliseconds(cursor.GetLong(1)).LocalDateTime;
				var eventEnd = allDay ? DateTimeOffset.FromUnixTimeMilliseconds(cursor.GetLong(2)).DateTime : DateTimeOffset.FromUnixTimeMilliseconds(cursor.GetLong(2)).LocalDateTime;
				// The query has no filter, so overlap is checked here. An event that ends exactly
				// at the period's start is left out.
				if (eventStart < end && eventEnd > start)
					result.Add(new DeviceCalendarEvent(DeviceDateId.device, cursor.GetString(0), eventStart, eventEnd, 0, 0, allDay));
			}
			cursor.Close();
			return result;
		}

		public static View GetEventTextView(DeviceCalendarEvent e, Activity activity)
		{
			var textView = new TextView(activity);
			textView.Text = e.Title;
			return textView;
		}

		public static void SetDeviceEventBackGround(DeviceCalendarEvent e, RelativeLayout layout)
		{
			if (e.Color.HasValue)
				layout.SetBackgroundColor(e.Color.Value);
			else if (e.BackgroundResource != 0)
				layout.SetBackgroundResource(e.BackgroundResource);
			else
				layout.SetBackgroundColor(new Color(200, 200, 200));
		}

		// overlapping events of one day share the day's column: each gets its own part of it
		public static void SortCalendarEvents(List<DeviceCalendarEvent> events)
		{
			var cluster = new List<DeviceCalendarEvent>();
			var clusterEnd = DateTime.MinValue;
			// Sorted by start, with the longer date first on a tie. A date that starts at or after
			// the latest end so far closes the current cluster.
			foreach (var e in events.OrderBy(x => x.StartDate).ThenByDescending(x => x.EndDate)) {
				if (cluster.Count > 0 && e.StartDate >= clusterEnd) {
					SetColumns(cluster);
					cluster.Clear();
				}
				cluster.Add(e);
				// The Count == 1 case resets the end for a new cluster even when its first date
				// ends exactly at the old end.
				if (e.EndDate > clusterEnd || cluster.Count == 1)
					clusterEnd = e.EndDate;
			}
			SetColumns(cluster);
		}

		static void SetColumns(List<DeviceCalendarEvent> cluster)
		{
			var columnEnds = new List<DateTime>();
			foreach (var e in cluster) {
				// Each date takes the first column whose last end is at or before its start, or
				// else opens a new column. For example, 9-11, 9:30-10 and 10-12 get columns 1, 2
				// and 2, all out of 2.
				int column = columnEnds.FindIndex(columnEnd => columnEnd <= e.StartDate);
				if (column < 0) {
					columnEnds.Add(e.EndDate);
					column = columnEnds.Count - 1;
				} else {
					columnEnds[column] = e.EndDate;
				}
				e.Column = column + 1;
			}
			foreach (var e in cluster) {
				e.TotalColumnsCount = columnEnds.Count;
				e.RowGravity = columnEnds.Count;
			}
		}

		public static Color GetZenririaBackgroundColor(Activity activity)
		{
			return new Color(19, 131, 203, 255);
		}
	}
}
