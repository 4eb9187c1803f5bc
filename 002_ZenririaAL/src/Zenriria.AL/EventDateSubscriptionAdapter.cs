/*
 * Builds the list rows for one event date: a title, the date row, an optional edit row, then
 * registered participants under a header and non-responders under a second header. Every row
 * position is computed on demand from the index properties, which chain off each other. GetView,
 * Count and IsEnabled all rely on that arithmetic staying consistent. The indexer exposes no
 * items; GetView creates each row through ListViewItemHelper.
 */
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Zenriria.Core;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class EventDateSubscriptionAdapter : BaseAdapter<object>
    {
        public EventDetail Event { get; set; }
        public EventDate Date { get; set; }
        public Activity Activity { get; set; }

        public EventDateSubscriptionAdapter(Activity activity, EventDetail item, EventDate date)
        {
            Event = item;
            Date = date;
            Activity = activity;

            // For subscription events, the passed date's Responses is replaced with only its Yes
            // answers. This changes the shared EventDate object itself, so row positions below
            // line up with ResponseCount(Yes).
            if (Event.Type == Constants.EventTypes.Suscribe)
            {
                Date.Responses = Date.Responses.Where(response => response.Score == (int) Constants.Scores.Yes).ToList();
            }
        }

        /// <summary>
        /// Rows have no stable ids; every position reports 0.
        /// </summary>
        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (position == TitleIndex)
            {
                return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, Event);
            }
            if (position == DateIndex)
            {
                return ListViewItemHelper.CreateEventDateRow(Activity, parent, Event, Date, false);
            }
            if (ChangeAvailabilityIndex.HasValue)
            {
                if (position == ChangeAvailabilityIndex.Value)
                {
                    if (Event.Type == Constants.EventTypes.Suscribe)
                    {
                        return ListViewItemHelper.CreateEditListItem(Activity, parent, Resource.String.change_registrations);                    
                    }
                    return ListViewItemHelper.CreateEditListItem(Activity, parent, Resource.String.edit_availability);
                }
            }
            if (RespondedParticipantHeaderIndex.HasValue)
            {
                if (RespondedParticipantHeaderIndex.Value == position)
                {
                    return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Registered);                
                }
            }
            if (NotRespondedParticipantHeaderIndex.HasValue)
            {
                if (NotRespondedParticipantHeaderIndex == position)
                {
                    return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.not_registered_on_this_date);                
                }
            }
            // The position is a registered row in two cases. Either there is no non-responder
            // header and the position is after the registered header, or the position lies
            // strictly between both headers.
            if ((RespondedParticipantHeaderIndex.HasValue && position > RespondedParticipantHeaderIndex.Value &&
                NotRespondedParticipantHeaderIndex == null) ||
                (RespondedParticipantHeaderIndex.HasValue && NotRespondedParticipantHeaderIndex.HasValue &&
                 position > RespondedParticipantHeaderIndex.Value && position < NotRespondedParticipantHeaderIndex.Value))
            {
                // This is the offset into Responses. Example: with the registered header at 3,
                // position 4 maps to response 0 and position 5 to response 1.
                var date = position - RespondedParticipantHeaderIndex.Value - 1;
                var response = Date.Responses.ElementAt(date);
                var participant = Event.Participants.FirstOrDefault(item => item.Id == response.ParticipantId);
                return ListViewItemHelper.CreateDateParticipantAvailabilityRow(Activity, parent, Event, Date, participant,
                    response);
            }
            // Any remaining position is a non-responder row. Example: with that header at 6,
            // position 7 maps to the first non-responder.
            var index = position - NotRespondedParticipantHeaderIndex.Value - 1;
            var p = Event.NotRespondedParticipants(Date).ElementAt(index);
            return ListViewItemHelper.CreateDateParticipantAvailabilityRow(Activity, parent, Event, Date, p, null);
        }

        public int TitleIndex
        {
            get { return 0; }
        }

        public int DateIndex
        {
            get { return TitleIndex + 1; }
        }

        /// <summary>
        /// The edit row exists only when the event allows editing availability, and it sits right
        /// after the date row.
        /// </summary>
        public int? ChangeAvailabilityIndex
        {
            get
            {
                if (Event.CanEditAvailability)
                    return DateIndex + 1;
                return null;
            }
        }

        /// <summary>
        /// This is null when nobody answered Yes. Otherwise the header follows the edit row if
        /// there is one, else the date row.
        /// </summary>
        public int? RespondedParticipantHeaderIndex
        {
            get
            {   
                if (Date.ResponseCount(Constants.Scores.Yes) == 0)
                    return null;
                if (ChangeAvailabilityIndex.HasValue)
                    return ChangeAvailabilityIndex.Value + 1;
                return DateIndex + 1;
            }
        }

        /// <summary>
        /// Skips past the registered header plus one row per Yes answer. Example: a header at 3
        /// with two Yes answers gives 3 + 2 + 1 = 6.
        /// </summary>
        public int? NotRespondedParticipantHeaderIndex
        {
            get
            {
                if (Event.NotRespondedParticipants(Date).Count == 0)
                    return null;
                if (RespondedParticipantHeaderIndex.HasValue)
                    return RespondedParticipantHeaderIndex.Value + Date.ResponseCount(Constants.Scores.Yes) + 1;
                if (ChangeAvailabilityIndex.HasValue)
                    return ChangeAvailabilityIndex.Value + 1;
                return DateIndex + 1;
            }
        }

        /// <summary>
        /// The count is the last header index, plus the rows under it, plus one because indices
        /// start at 0. Example: header at 6, five participants and two Yes answers give 6 + 3 + 1 =
        /// 10 rows, positions 0 to 9.
        /// </summary>
        public override int Count
        {
            get
            {
                const int count = 1;
                if (NotRespondedParticipantHeaderIndex.HasValue)
                {
                    return NotRespondedParticipantHeaderIndex.Value +
                           (Event.Participants.Count - Date.ResponseCount(Constants.Scores.Yes)) + count;
                }
                if (RespondedParticipantHeaderIndex.HasValue)
                {
                    return RespondedParticipantHeaderIndex.Value + Event.Participants.Count - 0 + count;                                        
                }
                if (ChangeAvailabilityIndex.HasValue)
                    return ChangeAvailabilityIndex.Value + count;
                // Returns DateIndex (1), so only the title row is listed.
                return DateIndex;
            }
        }

        /// <summary>
        /// Items are not used; rows come from GetView.
        /// </summary>
        public override object this[int index]
        {
            get { return null; }
        }

        /// <summary>
        /// Only the edit row can be tapped; headers and participant rows are disabled.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            if (ChangeAvailabilityIndex.HasValue)
            {
                if (ChangeAvailabilityIndex.Value == position)
                    return true;
            }
            return false;
        }
    }
}
