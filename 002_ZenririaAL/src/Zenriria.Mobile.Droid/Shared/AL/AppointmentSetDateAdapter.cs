/*
 * Feeds a list with an event's title row, its proposed dates and, only when there are two or more,
 * its proposed locations, so the user can mark one final date and one final location. GetView
 * builds a new row on every call and records the row's pick button and expandable panel in
 * dictionaries keyed by the model item, so one row's click handlers can reset the buttons and
 * close the panels of the other rows. Selection and panel flags are written onto the EventDate and
 * EventLocation objects, and GetView reads them back to restore a rebuilt row's look. The indexer
 * answers from the position maps, so it only knows rows that have already been drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Widget;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class AppointmentSetDateAdapter : BaseAdapter<object>
    {
        /// <summary>
        /// Gets or sets the activity.
        /// </summary>
        /// <value>The activity.</value>
        public SherlockFragmentActivity Activity 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the detail.
        /// </summary>
        /// <value>The detail.</value>
        public EventDetail Detail 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the dates.
        /// </summary>
        /// <value>The dates index.</value>
        public Dictionary<int, EventDate> DatesIndex 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date pick buttons.
        /// </summary>
        /// <value>The date pick buttons.</value>
        public Dictionary<EventDate, Button> DatePickButtons 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the layout view.
        /// </summary>
        /// <value>The layout view.</value>
        public Dictionary<EventDate, View> DateLinearLayout 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the locations.
        /// </summary>
        /// <value>The locations index.</value>
        public Dictionary<int, EventLocation> LocationsIndex 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the location buttons.
        /// </summary>
        /// <value>The location buttons.</value>
        public Dictionary<EventLocation, Button> LocationButtons 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the location linear layout.
        /// </summary>
        /// <value>The location linear layout.</value>
        public Dictionary<EventLocation, View> LocationLinearLayout 
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentSetDateAdapter"/> class.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="detail">Detail.</param>
        public AppointmentSetDateAdapter(SherlockFragmentActivity activity, EventDetail detail)
        {
            Activity = activity;
            Detail = detail;

            // All six maps start empty and are filled by GetView as rows are drawn; the click
            // handlers and the indexer read them.
            DatesIndex = new Dictionary<int, EventDate>();
            DatePickButtons = new Dictionary<EventDate, Button>();
            DateLinearLayout = new Dictionary<EventDate, View>();

            LocationsIndex = new Dictionary<int, EventLocation>();
            LocationButtons = new Dictionary<EventLocation, Button>();
            LocationLinearLayout = new Dictionary<EventLocation, View>();
        }

        #region implemented abstract members of BaseAdapter

        /// <summary>
        /// Gets the view for the row, depending on the position in the list
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="position">Position.</param>
        /// <param name="convertView">Convert view.</param>
        /// <param name="parent">Parent.</param>
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            View view = null;

            // Row order: 0 title, 1 dates header, then one row per date, then the locations header
            // and location rows; e.g. 3 dates gives dates at 2–4, the locations header at 5 and
            // locations from 6.
            if(position == 0)
            {
                view = ListViewItemHelper.CreateEventCommonTitle(Activity, parent, Detail);
            }
            else if(position == 1)
            {
                view = ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Dates);
            }
            else if(position > 1 && position < (2 + Detail.Dates.Count))
            {
                // Date rows start at position 2, so with 3 dates position 4 maps to index 2, the
                // last date.
                var index = position - 2 ;

                var dateItem  = Detail.Dates.ElementAt(index);
                Button pickButton = null;
                global::Android.Widget.LinearLayout linearLayout = null;
                view = ListViewItemHelper.CreateSetFinalDateRow(Activity, parent, Detail, dateItem, out pickButton, out linearLayout);

                // Tapping a date row closes every other visible date panel and then toggles this
                // row's own panel.
                view.Click += (sender, e) => {

                    foreach (var item in DateLinearLayout)
                    {
                        if(item.Value != linearLayout)
                        {
                            if(item.Value.Visibility == ViewStates.Visible)
                            {
                                dateItem.SetFinalDateCollapsed = false;

                                Activity.RunOnUiThread(() => item.Value.Visibility = ViewStates.Gone);
                            }
                        }
                    }

                    // SetFinalDateCollapsed set to true goes with the panel being shown, which is
                    // the same reading GetView uses when it restores the panel.
                    if(linearLayout.Visibility == ViewStates.Gone)
                    {
                        dateItem.SetFinalDateCollapsed = true;

                        Activity.RunOnUiThread(() => linearLayout.Visibility = ViewStates.Visible);
                    }
                    else
                    {
                        dateItem.SetFinalDateCollapsed = false;

                        Activity.RunOnUiThread(() => linearLayout.Visibility = ViewStates.Gone);
                    }
                };

                // The pick button makes its date the only selected one: every other recorded date
                // is cleared and its button reset, then this date is marked and highlighted.
                pickButton.Click += (sender, e) => {

                    foreach(var dateItems in DatePickButtons.Where(item => item.Key != dateItem))
                    {
                        dateItems.Key.SetFinalDateSelected = false;
                        // Cleared buttons get the availability_pick_pin_off drawable here, while a
                        // rebuilt unselected row gets setfinal_disabled from the check below.
                        dateItems.Value.SetBackgroundResource(Resource.Drawable.availability_pick_pin_off);
                    }

                    dateItem.SetFinalDateSelected = true;
                    pickButton.SetBackgroundResource(Resource.Drawable.setfinal_enabled);
                };

                // Restores the selected look on a rebuilt row from the flag stored on the date,
                // since the row is created fresh on each call.
                if(dateItem.SetFinalDateSelected)
                    pickButton.SetBackgroundResource(Resource.Drawable.setfinal_enabled);
                else
                    pickButton.SetBackgroundResource(Resource.Drawable.setfinal_disabled);

                // Shows or hides the panel from the stored flag, so an opened panel stays open
                // when the list redraws the row.
                if(dateItem.SetFinalDateCollapsed)
                    linearLayout.Visibility = ViewStates.Visible;
                else
                    linearLayout.Visibility = ViewStates.Gone;

                // The first time a position is drawn its date, button and panel are added; later
                // draws replace the entries with the newly created views so the handlers act on
                // the views on screen.
                if(!DatesIndex.ContainsKey(position))
                {
                    DatePickButtons.Add(dateItem, pickButton);
                    DateLinearLayout.Add(dateItem, linearLayout);
                    DatesIndex.Add(position, dateItem);
                }
                else
                {
                    DatePickButtons[dateItem]   = pickButton;
                    DateLinearLayout[dateItem]  = linearLayout;
                    DatesIndex[position]        = dateItem;
                }                
            }
            else if(position == (2 + Detail.Dates.Count))
            {
                // Comes right after the last date, e.g. position 5 with 3 dates.
                view = ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Locations);
            }
            else if(position > (2 + Detail.Dates.Count))
            {
                // Location rows start after the locations header, so with 3 dates position 6 maps
                // to index 0.
                var index = position - 3 - Detail.Dates.Count;

                var item = Detail.Locations.ElementAt(index);
                Button pickButton = null;
                global::Android.Widget.LinearLayout linearLayout = null;
                view = ListViewItemHelper.CreateSetFinalLocationRow(Activity, parent, Detail, item, out pickButton, out linearLayout);

                // Closes the other location panels and toggles this one directly; this handler
                // does not write SetFinalLocationCollapsed.
                view.Click += (sender, e) => {

                    foreach(var locations in LocationLinearLayout)
                    {
                        if(locations.Value != linearLayout)
                        {
                            locations.Value.Visibility = ViewStates.Gone;
                        }
                    }

                    if(linearLayout.Visibility == ViewStates.Gone)
                    {
                        linearLayout.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        linearLayout.Visibility = ViewStates.Gone;
                    }
                };

                pickButton.Click += (sender, e) => {

                    // Same single-choice rule as for dates: every other recorded location is
                    // cleared and shown with setfinal_disabled before this one is marked.
                    foreach(var locations in LocationButtons.Where(location => location.Key != item))
                    {
                        locations.Key.SetFinalLocationSelected = false;
                        locations.Value.SetBackgroundResource(Resource.Drawable.setfinal_disabled);
                    }

                    item.SetFinalLocationSelected = true;
                    pickButton.SetBackgroundResource(Resource.Drawable.set_location);

                };

                if(item.SetFinalLocationSelected)
                    pickButton.SetBackgroundResource(Resource.Drawable.set_location);
                else
                    pickButton.SetBackgroundResource(Resource.Drawable.setfinal_disabled);

                if(item.SetFinalLocationCollapsed)
                    linearLayout.Visibility = ViewStates.Visible;
                else
                    linearLayout.Visibility = ViewStates.Gone;

                // If the position is already known, only the button and panel are replaced; the
                // location recorded for that position is kept.
                if (!LocationsIndex.ContainsKey(position))
                {
                    LocationsIndex.Add(position, item);
                    LocationButtons.Add(item, pickButton);
                    LocationLinearLayout.Add(item, linearLayout);
                }
                else
                {
                    LocationButtons[item] = pickButton;
                    LocationLinearLayout[item] = linearLayout;
                }
            }

            return view;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            get
            {
                // Locations are only listed when there are at least two: 3 dates and 2 locations
                // give 2 + 3 + 3 = 8 rows, while 3 dates and 1 location give 5.
                if(Detail.Locations.Count > 1)
                {
                    return 2 + Detail.Dates.Count + (1 + Detail.Locations.Count);
                }
                else
                {
                    return 2 + Detail.Dates.Count;
                }
            }
        }

        /// <summary>
        /// Gets the group or item by index.
        /// </summary>
        /// <value>The <see cref="System.Object"/>.</value>
        /// <param name="index">Index.</param>
        public override object this[int index]
        {
            get
            {
                // Returns the EventDate or EventLocation drawn at that position, or null for the
                // title, headers and positions not yet drawn.
                if(DatesIndex.ContainsKey(index))
                    return DatesIndex[index];
                else if(LocationsIndex.ContainsKey(index))
                    return LocationsIndex[index];

                return null;
            }
        }

        /// <summary>
        /// Returns the id of the item by the given position.
        /// </summary>
        /// <returns>The item identifier.</returns>
        /// <param name="position">Position.</param>
        public override long GetItemId (int position)
        {
            // Every row reports id 0.
            return 0;
        }

        /// <summary>
        /// Determines whether this instance is enabled the specified position.
        /// </summary>
        /// <returns><c>true</c> if this instance is enabled the specified position; otherwise, <c>false</c>.</returns>
        /// <param name="position">Position.</param>
        public override bool IsEnabled (int position)
        {
            // The title and the dates header cannot be tapped; every later row, including the
            // locations header, stays enabled.
            if(position == 0 || position == 1)
                return false;

            return true;
        }

        #endregion
    }
}
