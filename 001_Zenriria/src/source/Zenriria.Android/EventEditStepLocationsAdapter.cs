/*
 * Feeds an event's locations to an Android list, newest first, building each row through
 * ListViewItemHelper. Count and the indexer read EventDetail.Locations on every call rather than
 * keeping a copy.
 */
using Zenriria.Model;
using Android.Widget;
using System.Linq;
using Android.Views;
using Zenriria.AL;
using Android.App;

namespace Zenriria
{
    public class EventEditStepLocationsAdapter : BaseAdapter<EventLocation>
    {
        public EventDetail EventDetail { get; set; }

        public Activity Activity { get; set; }

        public EventEditStepLocationsAdapter(Activity activity, EventDetail eventDetail)
        {
            this.EventDetail = eventDetail;
            this.Activity = activity;
        }

        /// <summary>
        /// Ids are list positions, not identities of the locations themselves.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is not reused, so every call builds a fresh row.
            View view = ListViewItemHelper.CreateEventEditLocationRow(Activity, parent, this[position]);

            return view;
        }

		public override int Count {
			get {
				return this.EventDetail.Locations.Count;
			}
		}

		public override EventLocation this[int index] {
			// Example: with 3 locations, index 0 maps to element 2 and index 2 maps to element 0.
			get {
                // need to return the locations reversed, so that naturally the new locations come first
                return this.EventDetail.Locations.ElementAt(this.Count - 1 - index);
			}
		}
    }
}
