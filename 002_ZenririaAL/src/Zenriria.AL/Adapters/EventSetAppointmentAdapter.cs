/*
 * Feeds a read-only list that shows one event date with each participant's response: a title row,
 * the date row, a participants header, then one row per participant. Row positions chain from the
 * title at 0, so Count and the participant range follow from the participant count. Item ids and
 * items are dummies, and every row is disabled.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Android.App;
using Java.Text;
using Java.Util;
using Zenriria.Model;
using Android.Widget;
using Zenriria.Core;
using System.Linq;

namespace Zenriria.AL
{
	public class EventSetAppointmentAdapter : BaseAdapter<object>
	{
		protected EventDetail EventDetail { get; set; }
		protected EventDate EventDate { get; set; }
		protected Activity Activity { get; set; }

		public EventSetAppointmentAdapter(Activity activity, EventDetail eventDetail, EventDate eventDate) : base()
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
				return ListViewItemHelper.CreateDateRow(Activity, parent, EventDate, false);
			}
			if(position == ParticipantsHeaderPosition){
				return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Participants);
			}

			// With two participants, rows 3 and 4 map to participant indices 0 and 1, and Count is
			// 5.
			if(position >= StartIndexParticipants && position < EndIndexParticipants)
			{
				int index = position - (StartIndexParticipants);
				var participant = EventDetail.Participants.ElementAt(index);
				var response = EventDate.GetParticipantResponse(participant);
				return ListViewItemHelper.CreateDateParticipantAvailabilityRow(Activity, parent, EventDetail, EventDate, participant, response);
			}

			// Only reached for positions outside 0 to Count - 1.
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

		/// <summary>
		/// Each fixed row placed before the participants shifts this end, and with it Count, by
		/// one.
		/// </summary>
		public int EndIndexParticipants
		{
			get
			{
				return StartIndexParticipants + EventDetail.Participants.Count;
			}
		}

		/// <summary>
		/// No row reacts to taps, so the list is display only.
		/// </summary>
		public override bool IsEnabled (int position)
		{
			return false;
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
