using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zenriria.Model;
using Zenriria.Core.Constants;

namespace Zenriria.AL
{
    public class LocationDetailAdapter : BaseAdapter<object>
    {
        /// <summary>
        /// Gets or sets the event detail.
        /// </summary>
        /// <value>The event detail.</value>
        protected EventDetail EventDetail 
        {
            get;
            set;
        }

        protected EventLocation EventLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the activity.
        /// </summary>
        /// <value>The activity.</value>
        protected Activity Activity 
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationDetailAdapter"/> class.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="eventDetail">Event detail.</param>
        /// <param name="eventLocation">Event location.</param>
        public LocationDetailAdapter(Activity activity, EventDetail eventDetail, EventLocation eventLocation)
        {
            EventLocation = eventLocation;
            EventDetail = eventDetail;
            Activity = activity;
        }
        /// <summary>
        /// Gets the view for the row, depending on the position in the list
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="position">Position.</param>
        /// <param name="convertView">Convert view.</param>
        /// <param name="parent">Parent.</param>
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            if(position == 0)
            {
                return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, EventDetail);
            }
            else if(position == 1)
            {
                return ListViewItemHelper.CreateLocationRow(Activity, parent, EventLocation, false);
            }
            else if(position == 2)
            {
                var view = ListViewItemHelper.CreateEditListItem(Activity, parent, Resource.String.change_location_preferences);
                return view;
            }       
            else if (position == 3)
            {
                if(EventDetail.Locations.Count == 0 || EventLocation.Responses.Count == 0 || EventLocation.Votes == 0)
                    return ListViewItemHelper.CreateListHeader(Activity, parent, "", true);
                else
                    return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Participants);
            }
            else if (position > 3)
            {
                var index = position - 4 ;

                var response = EventLocation.Responses.ElementAt(index);
                var participant = EventDetail.Participants.FirstOrDefault(item => item.Id == response.ParticipantId);
                var view = ListViewItemHelper.CreateLocationParticipantResponseRow(Activity, parent, EventDetail, EventLocation, participant, response);

                return view;
            }

            return null;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            get
            {
                return 4 + EventLocation.Responses.Count;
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
                return null;
            }
        }

        /// <summary>
        /// Returns the id of the item by the given position.
        /// </summary>
        /// <returns>The item identifier.</returns>
        /// <param name="position">Position.</param>
        public override long GetItemId(int position)
        {
            return 0;
        }

        /// <summary>
        /// Determines whether this instance is enabled the specified position.
        /// </summary>
        /// <returns><c>true</c> if this instance is enabled the specified position; otherwise, <c>false</c>.</returns>
        /// <param name="position">Position.</param>
        public override bool IsEnabled (int position)
        {
            if (position == 2)
                return true;

            return false;
        }
    }
}
