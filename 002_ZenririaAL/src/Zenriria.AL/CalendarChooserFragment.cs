/*
 * Adds an event to a device calendar through Android's CalendarContract provider.
 * CalendarChooserFragment reads the calendars' ids and names when created and lists the names. On
 * a tap it inserts the event with the chosen calendar's id and closes itself.
 * CalendarHelper.CheckEvent looks for an existing entry by matching title and start time. Both use
 * the given EventDate or, when that is null, the event's first picked date, and both convert times
 * through the shared Millis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Model;
using Columns = Android.Provider.CalendarContract.Events.InterfaceConsts;

namespace Zenriria.AL
{
    public static class CalendarHelper
    {
        // whether the device's calendar holds the event on the date (the final date when none is given), and its id there
        public static bool CheckEvent(Activity activity, EventDetail eventDetail, EventDate eventDate, out string eventId)
        {
            eventId = null;
            // With no date given, Dates is searched, so it must not be null then; finding no
            // picked date returns false.
            var date = eventDate ?? eventDetail.Dates.FirstOrDefault(d => d.Picked);
            if (date == null)
                return false;
            var cursor = activity.ContentResolver.Query(CalendarContract.Events.ContentUri, new[] { Columns.Id, Columns.Title, Columns.Dtstart }, null, null, null);
            // Stops at the first row whose title and start both match exactly; columns are read by
            // their index in the projection.
            while (eventId == null && cursor.MoveToNext())
                if (cursor.GetString(1) == eventDetail.Title && cursor.GetLong(2) == Millis(date.StartDateTime))
                    eventId = cursor.GetString(0);
            cursor.Close();
            return eventId != null;
        }

        internal static long Millis(DateTime time)
        {
            // The DateTime's Kind decides the offset: a local or unspecified time is taken in the
            // local zone, a UTC one as UTC.
            return new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }
    }

    // lists the device's calendars; the chosen one gets the event on its date
    public class CalendarChooserFragment : SherlockListFragment
    {
        public EventDetail EventDetail { get; set; }
        public EventDate EventDate { get; set; }
        /// <summary>
        /// Position i of the list shown is calendars[i], so the click handler reads the calendar id
        /// by position.
        /// </summary>
        List<KeyValuePair<long, string>> calendars = new List<KeyValuePair<long, string>>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var cursor = Activity.ContentResolver.Query(CalendarContract.Calendars.ContentUri, new[] { CalendarContract.Calendars.InterfaceConsts.Id, CalendarContract.Calendars.InterfaceConsts.CalendarDisplayName }, null, null, null);
            while (cursor.MoveToNext())
                calendars.Add(new KeyValuePair<long, string>(cursor.GetLong(0), cursor.GetString(1)));
            cursor.Close();
            ListAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.ActionBarAddressBookTitleViewOption, calendars.Select(c => c.Value).ToList());
        }

        public override void OnResume()
        {
            base.OnResume();
            SherlockActivity.SetActivityTitle(Resource.String.add_to_calendar, true);
        }

        public override void OnListItemClick(ListView l, View v, int position, long id)
        {
            // Uses the same date choice as CheckEvent.
            var date = EventDate ?? EventDetail.Dates.FirstOrDefault(d => d.Picked);
            var values = new ContentValues();
            values.Put(Columns.CalendarId, calendars[position].Key);
            values.Put(Columns.Title, EventDetail.Title);
            values.Put(Columns.Description, EventDetail.Description);
            values.Put(Columns.EventLocation, EventDetail.Locations?.FirstOrDefault(location => location.Picked)?.Name);
            values.Put(Columns.Dtstart, CalendarHelper.Millis(date.StartDateTime));
            // Without an end date the entry lasts one hour from the start.
            values.Put(Columns.Dtend, CalendarHelper.Millis(date.EndDateTime ?? date.StartDateTime.AddHours(1)));
            values.Put(Columns.EventTimezone, TimeZoneInfo.Local.Id);
            Activity.ContentResolver.Insert(CalendarContract.Events.ContentUri, values);
            this.RemoveFragment();
        }
    }
}
