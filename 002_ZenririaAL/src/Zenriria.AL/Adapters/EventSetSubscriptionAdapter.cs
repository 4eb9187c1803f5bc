/*
 * Lists one date of an event for setting subscriptions: a title row, the date row, a participants
 * header, then one row per participant whose response to that date scores Yes. GetView shifts the
 * adapter position by one to match the one-based position properties. Count shrinks to just the
 * title and date rows when nobody answered Yes.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Android.App;
using Java.Text;
using Java.Util;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Model;
using Zenriria.Core;
using System.Linq;
using Android.Widget;

namespace Zenriria.AL
{
	public class EventSetSubscriptionAdapter : BaseAdapter<object>
	{
		protected EventDetail EventDetail { get; set; }
		protected EventDate EventDate { get; set; }
		protected Activity Activity { get; set; }

		public EventSetSubscriptionAdapter(Activity activity, EventDetail eventDetail, EventDate eventDate) : base()
		{
			Activity = activity;
			EventDetail = eventDetail;
			EventDate = eventDate;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Adapter positions start at 0 while TitlePosition is 1, so row 0 becomes the title
			// after this increment.
			position++;
			if(position == TitlePosition){
				return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, EventDetail);
			}

			if(position == DatePosition){
				return ListViewItemHelper.CreateDateRow(Activity, parent, EventDate, false);
			}
			if(position == ParticipantsHeaderPosition){
				return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Participants);
			}

			if(position <= Count)
			{
				// With 2 Yes responses Count is 5; row 3 becomes position 4 and index 0, the first
				// Yes participant.
				int index = position - (ParticipantsHeaderPosition + 1);
				var participant = EventDetail.Participants.Where(item => EventDate.GetParticipantResponse(item)?.Score == (int) Constants.Scores.Yes).ElementAt(index);
				var response = EventDate.GetParticipantResponse(participant);
				return ListViewItemHelper.CreateDateParticipantAvailabilityRow(Activity, parent, EventDetail, EventDate, participant, response);
			}

			return null;
		}

		public override int Count
		{
			get
			{
				if(EventDate.Responses.Count(response => (response.Score == (int) Constants.Scores.Yes)) == 0)
				{
					return DatePosition;
				}

				//Remove 0 is registration item and all participants with 0 responsescore
				return (ParticipantsHeaderPosition + EventDate.Responses.Count(response => (response.Score == (int) Constants.Scores.Yes)));
			}
		}

		public int TitlePosition
		{
			get {
				return 1;
			}
		}

		public int DatePosition
		{
			get{
				return TitlePosition + 1;
			}
		}

		public int ParticipantsHeaderPosition
		{
			get{
				return DatePosition + 1;
			}
		}

		/// <summary>
		/// Uses raw adapter positions, so the title, date and header rows (0 to 2) are not
		/// clickable.
		/// </summary>
		public override bool IsEnabled (int position)
		{
			if(position == 0 || position == 1 || position == 2)
			{
				return false;
			}
			return true;
		}

		public override object this[int index]
		{
			get
			{
				return null;
			}
		}
	}
}
