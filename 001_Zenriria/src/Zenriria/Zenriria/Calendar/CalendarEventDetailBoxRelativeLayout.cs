/*
 * Shows a calendar date's title, with its times placed below it in a relative layout.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Zenriria.Calendar;

namespace Zenriria
{
	/// <summary>
	/// The box shown over a calendar date: its title and times.
	/// </summary>
	public class CalendarEventDetailBoxRelativeLayout : RelativeLayout
	{
		public CalendarEventDetailBoxRelativeLayout(Activity activity, DeviceCalendarEvent calendarEvent) : base(activity)
		{
			var title = new TextView(activity) { Text = calendarEvent.Title };
			// Whole-day dates show only the start's short date. Other dates show the start's date
			// and time, then only the end's time, so an end on another day shows no date.
			var times = new TextView(activity) {
				Text = calendarEvent.IsWholeDayEvent ? calendarEvent.StartDate.ToString("d")
					: calendarEvent.StartDate.ToString("g") + " - " + calendarEvent.EndDate.ToString("t")
			};
			title.Id = 1;
			AddView(title);
			var timesParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			timesParams.AddRule(LayoutRules.Below, title.Id);
			AddView(times, timesParams);
		}
	}
}
