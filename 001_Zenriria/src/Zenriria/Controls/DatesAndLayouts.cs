/*
 * Groups one event date, its device-calendar event and occurrence item with the layouts and
 * multi-day events tied to it; both lists start empty, never null.
 */
using System.Collections.Generic;
using Android.Widget;
using Zenriria.Calendar;
using Zenriria.Model;

namespace Zenriria
{
	public class DatesAndLayouts
	{
		public EventDate EventDate;
		public DeviceCalendarEvent DeviceCalendarEvent;
		public OccurrenceItem OccurrenceItem;
		public List<RelativeLayout> Layouts;
		public List<DeviceCalendarEvent> LongerThanOneDayDates;
		
		public DatesAndLayouts()
		{
			Layouts = new List<RelativeLayout>();
			LongerThanOneDayDates = new List<DeviceCalendarEvent>();
		}
	}
}
