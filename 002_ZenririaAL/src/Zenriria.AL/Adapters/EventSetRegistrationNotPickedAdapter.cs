/*
 * Lists one event date with its participants for registration: a title row, the date row built as
 * not clickable, a participants header, then one registration row per participant carrying that
 * participant's response on the date. Positions chain from the title at 0, so the participant
 * range and Count grow with the participant count. Ids and items are dummies.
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
	public class EventSetRegistrationNotPickedAdapter : BaseAdapter<object>
	{
		protected EventDetail EventDetail { get; set; }
		protected EventDate EventDate { get; set; }
		protected Activity Activity { get; set; }

		public EventSetRegistrationNotPickedAdapter(Activity activity, EventDetail eventDetail, EventDate eventDate) : base()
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
			if(position == TitlePosition){
				return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, EventDetail);
			}

			if(position == DatePosition){
				return ListViewItemHelper.CreateEventDateRow(Activity, parent, EventDetail, EventDate, false);
			}
			if(position == ParticipantsHeaderPosition){
				return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Participants);
			}

			if(position >= StartIndexParticipants && position < EndIndexParticipants)
			{
				// With three participants, positions 3 to 5 become indices 0 to 2, and Count is 6.
				int index = position - (StartIndexParticipants);
				var participant = EventDetail.Participants.ElementAt(index);
				var response = EventDate.GetParticipantResponse(participant);
				return ListViewItemHelper.CreateParticipantSetRegistrationListItem(Activity, parent, participant, EventDate, response);
			}

			return null;
		}

		public override int Count
		{
			get
			{
				return EndIndexParticipants;
			}
		}

		public int TitlePosition
		{
			get {
				return 0;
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

		public int StartIndexParticipants
		{
			get{
				return ParticipantsHeaderPosition + 1;
			}
		}

		public int EndIndexParticipants
		{
			get
			{
				return StartIndexParticipants + EventDetail.Participants.Count;
			}
		}

		public override bool IsEnabled (int position)
		{
			// The literals 0, 1 and 2 match the title, date and header positions only while those
			// three rows keep their current order at the top.
			if(position == 0 || position == 1 || position == 2)
			{
				return false;
			}
			// Every participant row is tappable.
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
