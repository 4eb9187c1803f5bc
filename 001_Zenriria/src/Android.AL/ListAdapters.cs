/*
 * Holds small list adapters for the settings, scheduled-date and category screens, a per-URL cache
 * of downloaded place pictures, and a screen-tracking extension. The adapters build every row
 * afresh in GetView through ListViewItemHelper and ignore convertView. Each works from a fixed
 * position layout in which leading headers or titles come before the data rows, so data indexes
 * are shifted by that count.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Core;
using Zenriria.Model;
using AppString = Zenriria.Resource.String;

namespace Zenriria.AL
{
	/// <summary>
	/// The settings: the account, log out, the address book, information and support, each under its header
	/// (the rows at 1, 3, 5, 7 and 8 are the ones a tap opens).
	/// </summary>
	public class SettingsAdapter : BaseAdapter
	{
		readonly Activity Activity;
		readonly Account Account;

		public SettingsAdapter(Activity activity, Account account)
		{
			Activity = activity;
			Account = account;
		}

		public override int Count
		{
			get { return 9; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override bool IsEnabled(int position)
		{
			// Odd positions are the tappable rows; 8 is even but is the support row, so it is
			// added by name, while headers at 0, 2, 4 and 6 stay disabled.
			return position % 2 == 1 || position == 8;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			switch (position) {
			case 0: return ListViewItemHelper.CreateListHeader(Activity, parent, AppString.account);
			case 1: return ListViewItemHelper.CreateKeyValueListItem(Activity, parent, Account.Name, Account.MainEmailAddress, true);
			case 2: return ListViewItemHelper.CreateListHeader(Activity, parent, "");
			case 3: return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, AppString.logout);
			case 4: return ListViewItemHelper.CreateListHeader(Activity, parent, "");
			case 5: return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, AppString.AddressBook, true);
			case 6: return ListViewItemHelper.CreateListHeader(Activity, parent, "");
			case 7: return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, AppString.information, true);
			// Any position past 7 lands here, though Count stops at 8.
			default: return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, AppString.support, true);
			}
		}
	}

	/// <summary>
	/// A scheduled date of a registration: the event, the date and the participants scheduled on it.
	/// </summary>
	public class EventSetRegistrationPickedAdapter : BaseAdapter<object>
	{
		readonly Activity Activity;
		readonly EventDetail EventDetail;
		readonly EventDate EventDate;
		readonly List<Participant> Scheduled;

		public EventSetRegistrationPickedAdapter(Activity activity, EventDetail eventDetail, EventDate eventDate)
		{
			Activity = activity;
			EventDetail = eventDetail;
			EventDate = eventDate;
			// Taken once here, so Count, the indexer and the rows all read this one list.
			Scheduled = eventDetail.ScheduledParticipants(eventDate);
		}

		public override object this[int position]
		{
			// The title, date and header rows have no item and give null; position 5, for example,
			// gives Scheduled[2].
			get { return position >= 3 ? Scheduled[position - 3] : null; }
		}

		public override int Count
		{
			// For example, two scheduled participants give five rows.
			get { return 3 + Scheduled.Count; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (position == 0)
				return ListViewItemHelper.CreateEventCommonTitle(Activity, parent, EventDetail);
			if (position == 1)
				return ListViewItemHelper.CreateEventDateRow(Activity, parent, EventDetail, EventDate, false);
			if (position == 2)
				return ListViewItemHelper.CreateListHeader(Activity, parent, AppString.Participants);
			var participant = Scheduled[position - 3];
			// Each participant row also shows that participant's response for this date.
			return ListViewItemHelper.CreateDateParticipantAvailabilityRow(Activity, parent, EventDetail, EventDate, participant, EventDate.GetParticipantResponse(participant));
		}
	}

	/// <summary>
	/// The planned date of a planner event: the date detail with the participants who are on it.
	/// </summary>
	public class EventDateRegistrationPlanned : EventDateEventAdapter
	{
		public EventDateRegistrationPlanned(Activity activity, EventDetail item, EventDate date) : base(activity, item, date)
		{
		}
	}

	/// <summary>
	/// The event categories to choose from.
	/// </summary>
	public class EventEditCategoriesListAdapter : BaseAdapter<EventCategory>
	{
		readonly SherlockFragmentActivity Activity;
		readonly EventCategories Categories;

		public EventEditCategoriesListAdapter(SherlockFragmentActivity activity, EventCategories categories)
		{
			Activity = activity;
			Categories = categories;
		}

		public override EventCategory this[int position]
		{
			get { return Categories.Categories[position]; }
		}

		public override int Count
		{
			// A null category list shows an empty list instead of failing.
			get { return Categories.Categories == null ? 0 : Categories.Categories.Count; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			return ListViewItemHelper.CreateCategoryRow(Activity, parent, this[position]);
		}
	}

	/// <summary>
	/// The pictures of the places that a location search finds, downloaded once each.
	/// </summary>
	public class LocationImageUtil
	{
		public static LocationImageUtil Instance { get; } = new LocationImageUtil();

		/// <summary>
		/// Keyed by URL; a failed download stores null, so that URL is not fetched again and keeps
		/// returning null.
		/// </summary>
		readonly Dictionary<string, Android.Graphics.Bitmap> images = new Dictionary<string, Android.Graphics.Bitmap>();

		public Android.Graphics.Bitmap GetLocationImage(string url)
		{
			if (string.IsNullOrEmpty(url))
				return null;
			// The lock is held across the download, so concurrent callers wait for each other even
			// when they ask for different URLs.
			lock (images) {
				if (!images.TryGetValue(url, out var image)) {
					try {
						// .Result blocks the calling thread until the bytes arrive or the request
						// throws.
						var data = new System.Net.Http.HttpClient().GetByteArrayAsync(url).Result;
						image = Android.Graphics.BitmapFactory.DecodeByteArray(data, 0, data.Length);
					} catch (System.Exception) {
						image = null;
					}
					images[url] = image;
				}
				return image;
			}
		}
	}

	public static class AnalyticsExtensions
	{
		/// <summary>
		/// Passes the screen name and the activity on to AnalyticsHelper.
		/// </summary>
		public static void TrackScreen(this SherlockFragmentActivity activity, string name)
		{
			AnalyticsHelper.TrackScreen(activity, name);
		}
	}
}
