/*
 * Builds the rows of a list for one event date: a title row, a date row, an optional edit row,
 * then a header and a row for each participant who responded, then a header and a row for each
 * participant who has not. The position of each block comes from chained index properties. Each
 * property builds on the one before it and is worked out again on every read from the current
 * Event and Date. GetView tests a position against these indexes in order and turns the rest into
 * an offset into the response or participant list. Only the edit row is enabled.
 */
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
    public class EventDateEventAdapter : BaseAdapter<object>
    {
        /// <summary>
        /// Gets or sets the event detail.
        /// </summary>
        /// <value>The event detail.</value>
        public EventDetail Event 
        {
            get;
            set;
        }

        public EventDate Date
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the activity.
        /// </summary>
        /// <value>The activity.</value>
        public Activity Activity 
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventDateEventAdapter"/> class.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="item">Event detail.</param>
        /// <param name="date">Event date.</param>
        public EventDateEventAdapter(Activity activity, EventDetail item, EventDate date)
        {
            Event = item;
            Date = date;
            Activity = activity;
        }

        /// <summary>
        /// Returns a list item id for the specified position.
        /// </summary>
        /// <param name='position'>
        /// The position of the item on the list to return the id for.
        /// </param>
        public override long GetItemId (int position)
        {
            // Every row gets id 0, so ids do not tell rows apart.
            return 0;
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
            // The title is always at position 0 and the date row at 1, so neither check needs a
            // null test.
            if(position == TitleIndex)
                return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, Event);

            if(position == DateIndex)
                return ListViewItemHelper.CreateEventDateRow(Activity, parent, Event, Date, false);
            
            // The edit row exists only when editing availability is allowed. Its label is the
            // registrations text for the Anoniem event type and the availability text for every
            // other type.
            if(ChangeAvailabilityIndex != null && position == ChangeAvailabilityIndex.Value)
            {
                if(Event.Type == EventTypes.Anoniem)
                {
                    var editView = ListViewItemHelper.CreateEditListItem(Activity, parent, Resource.String.change_registrations);
                    return editView;
                }
                else
                {
                    var editView = ListViewItemHelper.CreateEditListItem(Activity, parent, Resource.String.edit_availability);
                    return editView;
                }
            }
            
            if(RespondedParticipantHeaderIndex != null && RespondedParticipantHeaderIndex.Value == position)
                return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Responded);
            
            if(NotRespondedParticipantHeaderIndex != null && NotRespondedParticipantHeaderIndex == position)
                return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.not_responded);
            
            // Matches positions after the responded header that come either before the
            // not-responded header or with no such header. For example, with the edit row shown
            // and two responses, the responded header is at 3 and position 5 gives index 5 - 3 - 1
            // = 1, the second response.
            if(((RespondedParticipantHeaderIndex != null && position > RespondedParticipantHeaderIndex.Value) && (NotRespondedParticipantHeaderIndex == null)) 
                ||
               ((RespondedParticipantHeaderIndex != null && NotRespondedParticipantHeaderIndex != null) && ((position > RespondedParticipantHeaderIndex.Value) && (position < NotRespondedParticipantHeaderIndex.Value))))
             {
                var index = position - RespondedParticipantHeaderIndex.Value - 1 ;

                var response = Date.Responses.ElementAt(index);
                // FirstOrDefault gives null when no participant has the response's id, and that
                // null is passed on to the row helper.
                var participant = Event.Participants.FirstOrDefault(item => item.Id == response.ParticipantId);
                var view = ListViewItemHelper.CreateDateParticipantAvailabilityRow(Activity, parent, Event, Date, participant, response);

                return view;
            }
            else 
            {
                // Any remaining position falls after the not-responded header. With that header at
                // 6, position 7 maps to index 0 of NotRespondedParticipants.
                var index = position - NotRespondedParticipantHeaderIndex.Value - 1 ;

                var participant = Event.NotRespondedParticipants(Date).ElementAt(index);
                var view = ListViewItemHelper.CreateDateParticipantAvailabilityRow(Activity, parent, Event, Date, participant, null);

                return view;
            }
        }

        public int TitleIndex
        {
            get
            {
                // The index properties below each start from this value, so moving the title moves
                // every later row.
                return 0;
            }
        }

        public int DateIndex
        {
            get
            {
                return TitleIndex + 1;
            }
        }

        /// <summary>
        /// Returns 2 when availability can be edited and null otherwise, and later indexes shift
        /// down by one when it is null.
        /// </summary>
        public int? ChangeAvailabilityIndex
        {
            get
            {
                if(Event.CanEditAvailability)
                {
                    return DateIndex + 1;
                }

                return null;
            }
        }

        public int? RespondedParticipantHeaderIndex
        {
            get
            {
                // With no responses there is neither a responded header nor responded rows.
                if(Date.Responses.Count == 0)
                    return null;

                if(ChangeAvailabilityIndex != null)
                {
                    return ChangeAvailabilityIndex + 1;
                }
                else
                {
                    return DateIndex + 1;
                }
            }
        }

        public int? NotRespondedParticipantHeaderIndex
        {
            get
            {
                // The not-responded block is left out when participants are hidden and the
                // organizer key is empty, or when everyone has responded.
                if (Event.OptionHideParticipants && string.IsNullOrEmpty(Event.Organizer.OrganizerKey))
                    return null;

                if (Event.NotRespondedParticipants(Date).Count == 0)
                    return null;                    

                if(RespondedParticipantHeaderIndex != null)
                {
                    // Follows the responded block: header, one row per response, then this header.
                    // A header at 3 with two responses puts this one at 3 + 2 + 1 = 6.
                    return RespondedParticipantHeaderIndex + Date.Responses.Count + 1;
                }
                else
                {
                    if(ChangeAvailabilityIndex != null)
                    {
                        return ChangeAvailabilityIndex + 1;
                    }
                    else
                    {
                        return DateIndex + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            get
            {
                // Adds one to the last index to turn it into a row count.
                var additionalRow = 1;

                if(NotRespondedParticipantHeaderIndex != null)
                {
                    // The number of not-responded rows is taken as participants minus responses.
                    // With the header at 6, five participants and two responses, this gives 6 + 3
                    // + 1 = 10 rows, at positions 0 to 9.
                    var differenceInDateAndEventComparedResponse = Event.Participants.Count - Date.Responses.Count;
                    return NotRespondedParticipantHeaderIndex.Value + differenceInDateAndEventComparedResponse + additionalRow;
                }
                
                // Reached only when there is no not-responded header, so the list ends after the
                // last response row.
                if(RespondedParticipantHeaderIndex != null)
                {
                    return RespondedParticipantHeaderIndex.Value + Date.Responses.Count + additionalRow;
                }
                
                if(ChangeAvailabilityIndex != null)
                {
                    return ChangeAvailabilityIndex.Value + additionalRow;
                }
                
                return DateIndex + additionalRow;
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
                // Rows are built straight from Event and Date in GetView, so no row object is
                // returned here.
                return null;
            }
        }

        /// <summary>
        /// Determines whether this instance is enabled the specified position.
        /// </summary>
        /// <returns><c>true</c> if this instance is enabled the specified position; otherwise, <c>false</c>.</returns>
        /// <param name="position">Position.</param>
        public override bool IsEnabled (int position)
        {
            // Only the edit row can be selected, while headers, the title, the date and
            // participant rows stay disabled.
            if(ChangeAvailabilityIndex != null)
                if (ChangeAvailabilityIndex.Value == position)
                    return true;

            return false;
        }
    }
}
