/*
 * Feeds a list view with location rows in one of two modes: search results from a supplied list,
 * or the locations already on an event. Count and CreateLocation branch on the same searching
 * flag, so each row index points into whichever list that flag selects. In event mode, each row's
 * delete button passes its index to the location callback.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.Model;
using System.Collections.Generic;
using Android.Text;
using Android.Text.Method;

namespace Zenriria.Activities.Event.EditNew.Adapter
{
	class EventEditStepAddLocationsAdapter : BaseAdapter<object>
	{
		Activity Activity;

		EventDetail EventDetail;
		/// <summary>
		/// Rows shown in search mode. When null, Count reports zero.
		/// </summary>
		List<LocationItem> SearchLocations;
		/// <summary>
		/// Chooses which list Count and CreateLocation read. It is set only at construction.
		/// </summary>
		bool IsSearching;

		Interface.ILocation ILocation;

		public EventEditStepAddLocationsAdapter (Activity activity, EventDetail eventDetail, List<LocationItem> searchLocations = null, bool isSearching = false) : base()
		{
			Activity = activity;
			EventDetail = eventDetail;

			SearchLocations = searchLocations;
			IsSearching = isSearching;
		}

		/// <summary>
		/// This constructor leaves searching false, so rows come from the event's locations and
		/// deletions go to the callback.
		/// </summary>
		public EventEditStepAddLocationsAdapter (Activity activity, EventDetail eventDetail, Interface.ILocation iLocation) : base()
		{
			Activity = activity;
			EventDetail = eventDetail;

			ILocation = iLocation;
		}

		public override object this[int position]
		{
			get {
				return 1;
			}
		}

		public override int Count
		{
			get {
				if (!IsSearching)
					return EventDetail.Locations.Count;
				else {
					if (SearchLocations != null)
						return SearchLocations.Count;
					else
						return 0;
				}
			}
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			return CreateLocation(Activity, parent, position);
		}

		View CreateLocation(Activity Activity, ViewGroup parent, int position)
		{
			// A fresh row is inflated on every call and the recycled view is ignored, so no
			// earlier click handler carries over.
			View newView = Activity.LayoutInflater.Inflate(Resource.Layout.PersonAdapter, parent, false);

			TextView TextViewName = newView.FindViewById<TextView>(Resource.Id.PersonNameTextView);
			TextView TextViewUserName = newView.FindViewById<TextView>(Resource.Id.PersonUsernameTextView);
			ImageView ImageViewPersonImage = newView.FindViewById<ImageView>(Resource.Id.PersonImageView);

			ImageButton deleteButton = newView.FindViewById<ImageButton>(Resource.Id.DeleteButton);

			if (IsSearching) {
				// Search results cannot be removed, so the delete button is hidden.
				deleteButton.Visibility = ViewStates.Gone;

				LocationItem l = SearchLocations.ElementAt (position);

				TextViewName.Text = l.Name;
				TextViewUserName.Text = l.Address;
				ImageViewPersonImage.SetImageBitmap(LocationImageUtil.Instance.GetLocationImage (l.Icon));

				return newView;

			} else {

				EventLocation eventLocation = EventDetail.Locations.ElementAt (position);

				TextViewName.Text = eventLocation.Name;
				TextViewUserName.Text = eventLocation.Address;

				// The lambda captures this row's position. For example, tapping row 2 calls
				// DeleteLocation(2).
				deleteButton.Click += (object sender, EventArgs e) => {
					ILocation.DeleteLocation(position);
				};

				return newView;
			}
		}
	}
}
