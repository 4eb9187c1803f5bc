/*
 * Lays out a completed event's list as computed row positions: title, final-dates header, the
 * picked dates, an optional edit-availability row, the full-event row, a comments header, the
 * comments, and an add-comment row. The constructor assigns each section's index once. GetView and
 * IsEnabled then compare positions against those indexes.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.Model;

namespace Zenriria
{
	/// <summary>
	/// The rows of a completed event: its title, its final dates, edit availability (participants), the whole
	/// event, and the comments with a row to add one.
	/// </summary>
	public class EventCompletedAdapter : BaseAdapter
	{
		readonly Activity Activity;
		readonly EventDetail EventDetail;
		readonly List<EventDate> FinalDates;

		public EventCompletedAdapter(Activity activity, EventDetail eventDetail)
		{
			Activity = activity;
			EventDetail = eventDetail;
			// Deleted messages are removed from the event's own list before counting, so comment
			// positions line up with Messages.
			eventDetail.Messages?.RemoveAll(message => message.Deleted);
			FinalDates = (eventDetail.Dates ?? new List<EventDate>()).Where(date => date.Picked).ToList();
			// For example, two picked dates, a participant and three messages give availability 4,
			// full event 5, header 6, comments 7 to 9, add comment 10 and a count of 11.
			int position = 2 + FinalDates.Count;
			if (eventDetail.Participant != null)
				AvailabilityIndex = position++;
			ShowFullIndex = position++;
			int messages = eventDetail.Messages == null ? 0 : eventDetail.Messages.Count;
			CommentHeaderIndex = position++;
			// With no messages, StartCommentIndex and EndCommentIndex stay null, and the lifted
			// range test in IsEnabled is false.
			if (messages > 0) {
				StartCommentIndex = position;
				EndCommentIndex = position + messages - 1;
				position += messages;
			}
			NewCommentIndex = position++;
			count = position;
		}

		readonly int count;
		readonly int CommentHeaderIndex;

		public int ShowFullIndex { get; private set; }
		public int? AvailabilityIndex { get; private set; }
		public int? StartCommentIndex { get; private set; }
		public int? EndCommentIndex { get; private set; }
		public int? NewCommentIndex { get; private set; }

		public override int Count
		{
			get { return count; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override bool IsEnabled(int position)
		{
			return position == ShowFullIndex || position == AvailabilityIndex || position == NewCommentIndex
				|| (position >= StartCommentIndex && position <= EndCommentIndex);
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (position == 0)
				return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, EventDetail);
			if (position == 1)
				return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.final_date_set);
			// Positions 2 to 1 + FinalDates.Count are the picked dates.
			if (position < 2 + FinalDates.Count)
				return ListViewItemHelper.CreateEventDateRow(Activity, parent, EventDetail, FinalDates[position - 2]);
			if (position == AvailabilityIndex)
				return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, Resource.String.edit_availability, true);
			if (position == ShowFullIndex)
				return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, Resource.String.Event, true);
			if (position == CommentHeaderIndex)
				return ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Comments);
			if (position == NewCommentIndex)
				return ListViewItemHelper.CreateEditListItem(Activity, parent, Resource.String.add_comment);
			// Any other position is a comment, counted from StartCommentIndex.
			var message = EventDetail.Messages.ElementAt(position - StartCommentIndex.Value);
			// The last flag is true only when the comment's participant has the same Id as the
			// event's own participant.
			return ListViewItemHelper.CreateRemarkRow(Activity, parent, EventDetail, message, EventDetail.Participant != null && message.Participant != null && message.Participant.Id == EventDetail.Participant.Id);
		}
	}
}
