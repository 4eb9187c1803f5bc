/*
 * Feeds an event's participants to an Android list, newest first, building each row through
 * ListViewItemHelper. Count and the indexer read EventDetail.Participants on every call, so the
 * list reflects that collection as it currently stands.
 */
using Android.Widget;
using System.Linq;
using Android.Views;
using Zenriria.AL;
using Android.App;
using Zenriria.Model;

namespace Zenriria
{
    public class EventEditStepParticipantsAdapter : BaseAdapter<Participant>
    {
        public EventDetail EventDetail { get; set; }

        public Activity Activity { get; set; }

        public EventEditStepParticipantsAdapter(Activity activity, EventDetail eventDetail)
        {
            this.EventDetail = eventDetail;
            this.Activity = activity;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The two boolean flags pass straight through to CreateParticipantRow. convertView is not
        /// reused.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = ListViewItemHelper.CreateParticipantRow(Activity, parent, this[position], false, true);

            return view;
        }

		public override int Count {
			get {
				return this.EventDetail.Participants.Count;
			}
		}

		public override Participant this[int index] {
			// Example: with 4 participants, index 0 maps to element 3 and index 3 maps to element
			// 0.
			get {
                // need to return the participants reversed, so that naturally the new participants come first
                return this.EventDetail.Participants.ElementAt(this.Count - 1 - index);
			}
		}
    }
}
