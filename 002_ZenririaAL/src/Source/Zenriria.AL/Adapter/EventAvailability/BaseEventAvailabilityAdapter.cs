/*
 * Feeds an Android list with the rows for editing availability on one event: a title row, a Dates
 * header, one edit row per shown date, and, when HasLocationsSection is true, a Locations header
 * followed by one row per event location. GetView maps each position to a row kind using the same
 * arithmetic as Count. It builds every row through ListViewItemHelper from Event, not from the
 * indexer. Constructing an adapter resets the response dictionaries held on
 * DeviceManager.Instance, so each adapter starts with empty response maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Model;
using Zenriria.Core;
using Android.Support.V4.App;
using Zenriria.AL.Helpers;

namespace Zenriria.AL
{
    public abstract class BaseEventAvailabilityAdapter : BaseAdapter<object>
    {
        public EventDetail Event { get; set; }
        public Activity Activity { get; set; }
        public bool HasLocationsSection { get; set; }

        /// <summary>
        /// The two DeviceManager dictionaries are created together, and the else branch clears
        /// both, so they are expected to be null or non-null as a pair.
        /// </summary>
        public BaseEventAvailabilityAdapter(Activity activity, EventDetail item)
        {
            Event = item;
            Activity = activity;
            if (DeviceManager.Instance.CurrentEventResponses == null)
            {
                DeviceManager.Instance.CurrentEventResponses = new Dictionary<EventDate, Response>();
                DeviceManager.Instance.CurrentEventLocationResponses = new Dictionary<EventLocation, EventLocationResponse>();
            }
            else
            {
                DeviceManager.Instance.CurrentEventResponses.Clear();
                DeviceManager.Instance.CurrentEventLocationResponses.Clear();
            }

            HasLocationsSection = false;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }        

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (position == 0)
                return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, Event);
            else if (position == 1)
                return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Dates);
            else if (position > 1 && position < EditDateCount + 2)
            {
                // Positions 2 through EditDateCount + 1 are dates, and index counts within the
                // filtered sequence, so position 4 shows the third date left after filtering.
                int index = position - 2;
                EventDate date = null;
                // Visit and Preliminary events also skip picked dates, which matches EditDateCount
                // so that ElementAt stays in range for every date position.
                if (Event.Type == Constants.EventTypes.Visit || Event.Type == Constants.EventTypes.Preliminary)
                {
                    date = Event.Dates
                        .Where(item => !item.HideEditAvailability)
                        .Where(item => !item.Picked)
                        .ElementAt(index);
                }
                else
                {
                    date = Event.Dates
                        .Where(item => !item.HideEditAvailability)
                        .ElementAt(index);
                }
                return ListViewItemHelper.CreateAvailabilityEditRow(this, (SherlockFragmentActivity)Activity, parent, Event, date, Event.Participant);
            }
            else if (position == EditDateCount + 2)
            {
                return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Locations);
            }
            else if (position > EditDateCount + 2)
            {
                // With EditDateCount 3, the Locations header sits at position 5, and position 6
                // maps to location index 0.
                int index = position - (EditDateCount + 3);
                EventLocation location = Event.Locations.ElementAt(index);
                return ListViewItemHelper.CreateLocationAvailabilityEditRow((SherlockFragmentActivity)Activity, parent, Event, location, Event.Participant);
            }
            return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Locations);
        }

        public override int Count
        {
            get
            {
                // Both branches without locations come to 2 + EditDateCount. With locations, the
                // extra 1 is the Locations header, so 3 dates and 2 locations give 8 rows.
                if ((Event.Type == Constants.EventTypes.Visit || Event.Type == Constants.EventTypes.Preliminary) && !HasLocationsSection)
                    return 2 + Event.Dates.Where(item => !item.HideEditAvailability).ToList().Where(item => !item.Picked).Count();
                else if (HasLocationsSection == true)
                    return 2 + EditDateCount + Event.Locations.Count + 1;
                else
                    return 2 + Event.Dates.Where(item => !item.HideEditAvailability).ToList().Count;
            }
        }

        // the dates that the list shows: picked dates of a visit or preliminary event are left out
        private int EditDateCount
        {
            get { return Event.Dates.Where(item => !item.HideEditAvailability).Count(item => !item.Picked || (Event.Type != Constants.EventTypes.Visit && Event.Type != Constants.EventTypes.Preliminary)); }
        }

        /// <summary>
        /// Counts every date that is not hidden, picked ones included, plus all locations. It is
        /// null when there is no locations section.
        /// </summary>
        public int? LocationHeader
        {
            get
            {
                if (HasLocationsSection == true)
                    return 2 + Event.Dates.Where(item => !item.HideEditAvailability).ToList().Count + Event.Locations.Count;
                else
                    return null;
            }
        }

        /// <summary>
        /// Only the title row and the Dates header are disabled; every other position, the
        /// Locations header included, reports enabled.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            if (position == 0 || position == 1)
                return false;
            return true;
        }

        public override object this[int index]
        {
            get { return 0; }
        }

    }
}
