/*
 * Drives an Android list that shows one event's details, dates, locations and comments as a single
 * flat sequence of rows. GetView turns each position into one of these rows using the index
 * properties near the end, which compute every section boundary from the event's data and the
 * CanEditAvailability and OptionHideParticipants flags, so sections appear or vanish without a
 * stored layout. The date and location sort orders are read from the device record at construction
 * and written back whenever SetDates or SetLocations re-sorts. Those two methods also rebind the
 * row views that GetView cached by list index, so visible rows follow the new order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Zenriria.Model;
using Zenriria.Core.Constants;
using Zenriria.Core.Enumeration;
using Zenriria.BL;

namespace Zenriria.AL
{
	public class EventAdapter: BaseAdapter<object>
	{
		#region Properties
		public EventDetail EventDetail { get; set; }
		public Activity Activity { get; set; }
		public SortLocationType LocationsSortBy{ get; set; }
		public SortDateType DatesSortBy{ get; set; }
		#endregion

		public EventAdapter (Activity activity, EventDetail item)
		{
			EventDetail = item;
			Activity = activity;
			LocationViews = new Dictionary<int, View> ();
			DatesViews = new Dictionary<int, View> ();
			// The sort settings must be loaded before the two Order calls, because those calls
			// read DatesSortBy and LocationsSortBy.
			SetSortValues ();
			OrderLocations ();
			OrderDates ();
		}

		#region Sorting functions
		public void SetSortValues ()
		{
			var accountBL = new AccountBL ();
			var device = accountBL.GetDevice ();
			DatesSortBy = device.SortDateType;
			LocationsSortBy = device.SortLocationType;
		}

		/// <summary>
		/// Loads the stored device record, overwrites both sort settings and saves it. SetDates and
		/// SetLocations each pass the current pair, so either call persists both settings.
		/// </summary>
		public static void UpdateDevice (SortDateType sortDate, SortLocationType sortLocation)
		{
			var accountBL = new AccountBL ();
			var device = accountBL.GetDevice ();
			device.SortDateType = sortDate;
			device.SortLocationType = sortLocation;
			accountBL.SetDevice (device);
		}
		#endregion

		#region Adapter functions
		/// <summary>
		/// Every row reports id 0 and the indexer returns null. Rows are built straight from
		/// EventDetail in GetView rather than from adapter items.
		/// </summary>
		public override long GetItemId (int position)
		{
			return 0;
		}
		#endregion

		#region Locations
		/// <summary>
		/// Holds the row views created by GetView, keyed by zero-based index into
		/// EventDetail.Locations rather than by list position. SetLocations rebinds each entry to
		/// whatever location sits at that index after sorting.
		/// </summary>
		public Dictionary<int, View> LocationViews { get; set; }

		/// <summary>
		/// Set each time GetView builds the location header, so that SetLocations can rewrite its
		/// subtitle. It stays null until that header has been built.
		/// </summary>
		public View LocationSortView { get; set; }

		/// <summary>
		/// NAME sorts ascending by name; any other value sorts by votes, highest first. The list is
		/// replaced with a new sorted copy.
		/// </summary>
		public void OrderLocations ()
		{
			if (LocationsSortBy == SortLocationType.NAME) {
				EventDetail.Locations = EventDetail.Locations.OrderBy (x => x.Name).ToList ();
			} else {
				EventDetail.Locations = EventDetail.Locations.OrderByDescending (x => x.Votes).ToList ();
			}
		}

		/// <summary>
		/// Re-sorts using the current LocationsSortBy, rewrites the header subtitle, rebinds every
		/// cached location row and then saves the sort settings.
		/// </summary>
		public void SetLocations ()
		{
			OrderLocations ();

			// The subtitle names the ordering not currently in effect: when sorted by name it
			// shows the votes label, otherwise the name label. GetView applies the same rule.
			if (LocationsSortBy == SortLocationType.NAME) {
				ListViewItemHelper.UpdateListHeaderWithEdit (Activity, LocationSortView, LanguageHelper.GetTranslation (Activity, Resource.String.Locations),
				                                             string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Votes).ToLower ()));

			} else {
				ListViewItemHelper.UpdateListHeaderWithEdit (Activity, LocationSortView, LanguageHelper.GetTranslation (Activity, Resource.String.Locations),
				                                             string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Name).ToLower ()));
			}

			//update all locationViews
			foreach (var item in LocationViews) {
				// The key is an index into the freshly sorted list, so the same view now shows the
				// location that moved into that slot.
				var location = EventDetail.Locations.ElementAt (item.Key);
				ListViewItemHelper.SetLocationRow (Activity, item.Value, location, true);
			}
				
			UpdateDevice (DatesSortBy, LocationsSortBy);
		}
		#endregion

		#region Dates
		/// <summary>
		/// Date row views from GetView, keyed by zero-based index into EventDetail.Dates, and
		/// rebound by SetDates after re-sorting.
		/// </summary>
		public Dictionary<int, View> DatesViews { get; set; }

		public View DateSortView { get; set; }

		public void OrderDates ()
		{
			// DATE sorts by start time, earliest first; any other value sorts by score, highest
			// first.
			if (DatesSortBy == SortDateType.DATE) {
				EventDetail.Dates = EventDetail.Dates.OrderBy (x => x.StartDateTime).ToList ();
			} else {
				EventDetail.Dates = EventDetail.Dates.OrderByDescending (x => x.Score).ToList ();
			}
		}

		public void SetDates ()
		{
			OrderDates ();

			// As with locations, the subtitle names the other ordering. When sorted by date, its
			// wording depends on whether the event is a subscription.
			if (DatesSortBy == SortDateType.DATE) {
				if (EventDetail.Type == EventTypes.SUBSCRIPTION) {
					ListViewItemHelper.UpdateListHeaderWithEdit (Activity, DateSortView, LanguageHelper.GetTranslation (Activity, Resource.String.Dates),
					                                             string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.number_of_registrations).ToLower ()));
				} else {
					ListViewItemHelper.UpdateListHeaderWithEdit (Activity, DateSortView, LanguageHelper.GetTranslation (Activity, Resource.String.Dates),
					                                             string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Availability).ToLower ()));
				}
			} else {
				ListViewItemHelper.UpdateListHeaderWithEdit (Activity, DateSortView, LanguageHelper.GetTranslation (Activity, Resource.String.Dates),
				                                             string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Dates).ToLower ()));
			}

			//update all dates
			foreach (var item in DatesViews) {
				var date = EventDetail.Dates.ElementAt (item.Key);

				// Event types other than the three handled here fall back to the appointment row
				// update.
				if (EventDetail.Type == EventTypes.APPOINTMENT) {
					ListViewItemHelper.UpdateAppointmentEventDateRow (Activity, item.Value, EventDetail, date, true);
				}
				else if (EventDetail.Type == EventTypes.REGISTRATION) {
					ListViewItemHelper.UpdateRegistrationEventDateRow (Activity, item.Value, EventDetail, date, true);
				}
				else if (EventDetail.Type == EventTypes.SUBSCRIPTION) {
					ListViewItemHelper.UpdateSubscriptionEventDateRow (Activity, item.Value, EventDetail, date, true);
				}
				else {
					ListViewItemHelper.UpdateAppointmentEventDateRow (Activity, item.Value, EventDetail, date, true);
				}
			}

			UpdateDevice (DatesSortBy, LocationsSortBy);
		}
		#endregion

		#region Positions
		/// <summary>
		/// Positions are shifted to start at 1 so they match the index properties. Example with
		/// CanEditAvailability set, 3 dates, 2 locations, 2 comments and participants shown: 1
		/// details, 2 date header, 3 availability action, 4–6 dates, 7 location header, 8 location
		/// preferences, 9–10 locations, 11 comments header, 12 add comment, 13–14 comments. A new
		/// view is created on every call; convertView is not reused.
		/// </summary>
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			position = position + 1;

			//event details;
			if (position == 1) {
				return ListViewItemHelper.CreateEventCommonExtended (Activity, parent, EventDetail);
			}

			//heading  -  dates
			if (position == DateHeaderIndex) {
				var title = string.Empty;
				if (DatesSortBy == SortDateType.DATE) {
					if (EventDetail.Type == EventTypes.SUBSCRIPTION) {
						title = string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.number_of_registrations).ToLower ());
					} else {
						title = string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Availability).ToLower ());
					}
				} else {
					title = string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Dates).ToLower ());
				}
				// Kept so that SetDates can update this header's subtitle later.
				DateSortView = ListViewItemHelper.CreateListHeaderWithEdit (Activity, parent, Resource.String.Dates, title);
				return DateSortView;
			}

			//specify availability
			if (ChangeAvailabilityIndex != null && ChangeAvailabilityIndex == position) {
				// The first-time label (Subscribe or specify availability) appears only when
				// HasParticipantSetAvailability is explicitly false and editing is allowed. When
				// it is null or true, the edit label is shown instead.
				if (EventDetail.HasParticipantSetAvailability != null) {
					if (EventDetail.HasParticipantSetAvailability.Value == false && EventDetail.CanEditAvailability) {
						if (EventDetail.Type == EventTypes.SUBSCRIPTION) {
							return ListViewItemHelper.CreateEditListItem (Activity, parent, Resource.String.Subscribe);
						} else {
							return ListViewItemHelper.CreateEditListItem (Activity, parent, Resource.String.specify_availability);
						}
					}
				}
				if (EventDetail.Type == EventTypes.SUBSCRIPTION) {
					return ListViewItemHelper.CreateEditListItem (Activity, parent, Resource.String.edit_subscription);
				} else {
					return ListViewItemHelper.CreateEditListItem (Activity, parent, Resource.String.edit_availability);
				}

			}

			//date rows
			if (position >= StartDateIndex && position <= EndDateIndex) {
				// This is a zero-based index into Dates. The view is cached under it, replacing
				// any earlier view for the same index, so SetDates rebinds only the latest view
				// for each date.
				var positionDate = position - StartDateIndex;
				var date = EventDetail.Dates.ElementAt (positionDate);
				var dateRow = ListViewItemHelper.CreateEventDateRow (Activity, parent, EventDetail, date, true);

				if (DatesViews.ContainsKey (positionDate)) {
					DatesViews [positionDate] = dateRow;
				} else {
					DatesViews.Add (positionDate, dateRow);
				}

				return dateRow;
			}

			//location header
			if (LocationHeaderIndex != null && LocationHeaderIndex.Value == position) {
				var title2 = string.Empty;
				if (LocationsSortBy == SortLocationType.NAME) {
					title2 = string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Votes).ToLower ());
				} else {
					title2 = string.Format (LanguageHelper.GetTranslation (Activity, Resource.String.sort_by), LanguageHelper.GetTranslation (Activity, Resource.String.Name).ToLower ());
				}

				LocationSortView = ListViewItemHelper.CreateListHeaderWithEdit (Activity, parent, Resource.String.Locations, title2);
				return LocationSortView;
			}

			//change location preference
			if (SetLocationIndex != null && SetLocationIndex.Value == position) {
				return ListViewItemHelper.CreateEditListItem (Activity, parent, Resource.String.change_location_preferences);
			}

			//locations  
			if (LocationStartIndex != null && LocationEndIndex != null && position >= LocationStartIndex.Value && position <= LocationEndIndex.Value) {
				var positionLocation = position - LocationStartIndex.Value;
				var location = EventDetail.Locations.ElementAt (positionLocation);
				var locationRow = ListViewItemHelper.CreateLocationRow (Activity, parent, location, true);

				if (LocationViews.ContainsKey (positionLocation)) {
					LocationViews [positionLocation] = locationRow;
				} else {
					LocationViews.Add (positionLocation, locationRow);
				}

				return locationRow;
			}

			//remarks        
			if (position == MessageHeaderIndex) { 
				return ListViewItemHelper.CreateListHeader (Activity, parent, Resource.String.Comments);
			}

			//add remark
			if (position == AddMessageIndex) {
				return ListViewItemHelper.CreateEditListItem (Activity, parent, Resource.String.add_comment);
			}

			// EndMessageIndex is one past the last comment, which is why the upper bound uses a
			// strict comparison.
			if (StartMessageIndex != null && EndMessageIndex != null && position >= StartMessageIndex.Value && position < EndMessageIndex.Value) {
				var index = position - StartMessageIndex.Value;
				var remark = EventDetail.Messages.ElementAt (index);
				if (!string.IsNullOrEmpty (EventDetail.Organizer.OrganizerKey)) {
					// The row is created with true only when the comment's participant Id equals
					// the event's participant Id. Both organizer-key branches apply the same test.
					if (remark.Participant.Id == EventDetail.Participant.Id) {
						return ListViewItemHelper.CreateRemarkRow (Activity, parent, EventDetail, remark, true);
					}
				} else {
					if (remark.Participant.Id == EventDetail.Participant.Id) {
						return ListViewItemHelper.CreateRemarkRow (Activity, parent, EventDetail, remark, true);
					}
				}
				return ListViewItemHelper.CreateRemarkRow (Activity, parent, EventDetail, remark, false);
			}

			// This is the fallback for any position that matches no section, including position
			// EndMessageIndex. When comments exist, Count equals that value, so the list ends with
			// this blank header (position 15 in the example above).
			return ListViewItemHelper.CreateListHeader (Activity, parent, "", false);
		}

		/// <summary>
		/// Returns the last 1-based position of the deepest section present, which equals the
		/// 0-based row count. With no location section and participants hidden, it is EndDateIndex:
		/// for example, 2 dates without edit rights give positions 1–4 and a Count of 4.
		/// </summary>
		public override int Count {
			get { 
				if (EndMessageIndex != null)
					return EndMessageIndex.Value;
				if (AddMessageIndex != null)
					return AddMessageIndex.Value;
				if (LocationEndIndex != null)
					return LocationEndIndex.Value;
				return EndDateIndex;
			}
		}

		public override object this [int index] {
			get { return null; }    
		}

		#endregion

		#region indexes
		public int DateHeaderIndex {
			get  {
				return 2;
			}
		}

		/// <summary>
		/// Dates follow the availability action row when that row exists (start 4); otherwise they
		/// follow the header directly (start 3).
		/// </summary>
		public int StartDateIndex {
			get {
				if (ChangeAvailabilityIndex != null)
					return ChangeAvailabilityIndex.Value + 1;

				return DateHeaderIndex + 1; 
			}
		}

		public int EndDateIndex {
			get { 
				// With no dates this is StartDateIndex - 1, which leaves the date range empty.
				return StartDateIndex + (EventDetail.Dates.Count() - 1); 
			} 
		}

		public int? LocationHeaderIndex {
			get {
				// The location section, and every index derived from it, exists only when there
				// are at least two locations.
				if (EventDetail.Locations.Count() <= 1)
					return null;

				return EndDateIndex + 1; 
			}
		}

		public int? SetLocationIndex {
			get { 
				if (LocationHeaderIndex == null)
					return null;

				if (EventDetail.CanEditAvailability)
					return LocationHeaderIndex + 1;

				return null;
			}
		}

		public int? LocationStartIndex {
			get { 
				if (LocationHeaderIndex == null)
					return null;

				if (SetLocationIndex != null) {
					return SetLocationIndex + 1;
				} else {
					return LocationHeaderIndex + 1;
				}
			}
		}

		public int? LocationEndIndex {
			get {
				if (LocationStartIndex == null)
					return null;

				int totalRows = EventDetail.Locations.Count () - 1;
				return LocationStartIndex + totalRows;
			}
		}

		public int? MessageHeaderIndex {
			get { 
				// Hiding participants removes the whole comments section: the header, the add row
				// and the comments.
				if (EventDetail.OptionHideParticipants)
					return null; 

				if (LocationHeaderIndex != null) {
					if (LocationEndIndex == null)
						return null;

					return LocationEndIndex + 1;
				} else {
					return EndDateIndex + 1; 
				}	
			}
		}

		public int? StartMessageIndex {
			get { 
				if (AddMessageIndex == null)
					return null;

				if (EventDetail.OptionHideParticipants)
					return null;

				// With no comments, the add row still exists but Start and End stay null, so Count
				// stops at AddMessageIndex.
				if (EventDetail.Messages == null || EventDetail.Messages.Count () == 0)
					return null;               


				if (AddMessageIndex != null)
					return AddMessageIndex + 1;
				return null;
			}
		}

		public int? EndMessageIndex {
			get { 
				if (MessageHeaderIndex == null)
					return null;

				if (EventDetail.OptionHideParticipants)
					return null;

				if (EventDetail.Messages == null || EventDetail.Messages.Count () == 0)
					return null;

				var totalRows = EventDetail.Messages.Count ();
				return StartMessageIndex + totalRows;
			}
		}

		public int? AddMessageIndex {
			get { 
				if (MessageHeaderIndex == null)
					return null;
				return MessageHeaderIndex + 1;
			}
		}

		/// <summary>
		/// Reserves position 3 for the availability action only when the participant can edit
		/// availability, which pushes the dates down by one.
		/// </summary>
		public int? ChangeAvailabilityIndex {
			get { 
				if (EventDetail.CanEditAvailability)
					return DateHeaderIndex + 1; 
				return null;
			}
		}
		#endregion

		#region Enabled and locked indexes

		//enable or disable list items
		public override bool IsEnabled (int position)
		{
			// Uses the same 1-based shift as GetView. Only the details row and the comments header
			// are disabled. The location header is explicitly enabled, and a null
			// LocationHeaderIndex never matches.
			position = position + 1;

			//event details;
			if (position == 1) {
				return false;
			}

			if (position == LocationHeaderIndex) {
				return true;
			}

			if (MessageHeaderIndex != null) {
				if (position == MessageHeaderIndex.Value) {
					return false;
				}
			}

			return true;
		}
		#endregion
	}
}
