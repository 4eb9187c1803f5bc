/*
 * Builds the summary list for an event: a title row, then, for each of participants, locations and
 * dates, a header followed by one row per item. InitializeCells flattens the event into Cells,
 * where each entry pairs the name of a factory method on this class with the object it renders.
 * GetView looks that name up by reflection and calls the method with the activity, the parent and
 * the value. Cells is a snapshot, so later changes to EventDetail show only after InitializeCells
 * runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Zenriria.Model;
using Android.Widget;
using Android.Views;
using Zenriria.BL;
using Android.Graphics;
using Zenriria.AL;
using Android.Text;

namespace Zenriria
{
	public class EventEditSummaryAdapter : BaseAdapter<object>
	{
		public Activity Activity { get; set; }

		public EventDetail EventDetail { get; set; }

		public List<CellKeyValue> Cells { get; set; }

		public EventEditSummaryAdapter(Activity activity, EventDetail eventDetail)
		{
			Activity = activity;
			EventDetail = eventDetail;
			this.InitializeCells();
		}

		/// <summary>
		/// The order of the adds is the display order. A group is skipped entirely when its
		/// collection is empty, so an event without dates gets no "Dates" header.
		/// </summary>
		public void InitializeCells()
		{
			this.Cells = new List<CellKeyValue>();

			this.Cells.Add (new CellKeyValue("CreateSummaryTitleView", this.EventDetail));

			if (EventDetail.Participants.Count > 0) {
				this.Cells.Add (new CellKeyValue("CreateHeaderCell", "Participants"));
				foreach (Participant participant in this.EventDetail.Participants) {
					this.Cells.Add (new CellKeyValue("CreateParticipantCell", participant));
				}
			}

			if (EventDetail.Locations.Count > 0) {
				this.Cells.Add (new CellKeyValue("CreateHeaderCell", "Locations"));
				foreach (EventLocation location in this.EventDetail.Locations) {
					this.Cells.Add (new CellKeyValue("CreateLocationCell", location));
				}
			}

			if (EventDetail.Dates.Count > 0) {
				this.Cells.Add (new CellKeyValue("CreateHeaderCell", "Dates"));
				foreach (EventDate date in this.EventDetail.Dates) {
					this.Cells.Add (new CellKeyValue("CreateDateCell", date));
				}
			}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View result = null;

			// Any failure, such as an unknown key or mismatched arguments, is swallowed and leaves
			// result null.
			try {
				CellKeyValue cell = this.Cells.ElementAt (position);
				// GetMethod matches public static and instance methods by name. The target is
				// ignored for static ones, and every factory must take (Activity, ViewGroup,
				// value) in that order.
				result = (View)this.GetType ().GetMethod (cell.Key).Invoke (this, new object[] {
					Activity,
					parent,
					cell.Value
				});
			} 
			catch (Exception) {
			}

			return result;
		}

		/// <summary>
		/// Headers and the title count as rows. Example: 2 participants, no locations and 1 date
		/// give 1 + 1 + 2 + 1 + 1 = 6.
		/// </summary>
		public override int Count {
			get {
				return this.Cells.Count;
			}
		}

		/// <summary>
		/// Returns 1 for every index, because row content comes from Cells.
		/// </summary>
		public override object this[int index] {
			get {
				return 1;
			}
		}

		public static View CreateSummaryTitleView (Activity activity, ViewGroup parent, EventDetail eventDetail)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.widget_event_edit_summary_header, parent, false);

			ImageView imageView = (ImageView)view.FindViewById<ImageView>(Resource.Id.event_edit_summary_picture);
			Bitmap categoryImage = CategoryHelper.Instance.GetCategoryImage (eventDetail.Category);
			imageView.SetImageBitmap(categoryImage);

			TextView titleTextView = (TextView)view.FindViewById<TextView>(Resource.Id.event_edit_summary_title_text);
			titleTextView.Text = eventDetail.Title;

			TextView descriptionTextView = (TextView)view.FindViewById<TextView>(Resource.Id.event_edit_summary_description_text);
			descriptionTextView.Text = eventDetail.Description;

			return view;
		}

		public static View CreateDateCell(Activity activity, ViewGroup parent, EventDate date)
		{
			bool isEditAllowed = true;
			return ListViewItemHelper.CreateDateRow (activity, parent, date, isEditAllowed);
		}

		public static View CreateLocationCell(Activity activity, ViewGroup parent, EventLocation location)
		{
			return ListViewItemHelper.CreateEventEditLocationRow (activity, parent, location);
		}

		public View CreateParticipantCell(Activity activity, ViewGroup parent, Participant participant)
		{
			bool isOwner = false;
			return ListViewItemHelper.CreateParticipantRow (activity, parent, participant, isOwner, true);
		}
	}
}
