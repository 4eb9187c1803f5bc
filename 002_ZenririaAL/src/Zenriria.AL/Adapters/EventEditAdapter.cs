/*
 * Drives a single list that edits an event: row 0 is a form header, followed by a dates section
 * and a participants section whose row indexes are computed from EventDetail.Dates and
 * EventDetail.Participants. GetView picks the row kind by comparing the position against the
 * chained index properties, so Count, GetView, IsDateIndex and IsParticipantIndex all depend on
 * the same layout. The header's widgets are exposed as public properties, and their handlers write
 * edits straight back into the shared EventDetail. When the organizer participant changes, they
 * call NotifyDataSetChanged so its row is redrawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Provider;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Model;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.WS;

namespace Zenriria.AL
{
	public class EventEditAdapter : BaseAdapter<Object>
	{
		protected SherlockFragmentActivity Activity { get; set; }
		protected EventDetail EventDetail { get; set; }
		protected Account Account { get; set; }
		/// <summary>
		/// Cached header row. GetView inflates and wires it only on the first request for position
		/// 0 and returns the same instance afterwards, so the public widget properties and their
		/// handlers are set up once.
		/// </summary>
		private View headerView;

		public EditText TitleEditText { get; set; }
		public EditText LocationEditText { get; set; }
		public EditText DescriptionEditText { get; set; }
		public EditText OrganizerNameEditText { get; set; }
		public ImageView CategoryImageView { get; set; }
		public Spinner TypeSpinner { get; set; }
		public ArrayAdapter<String> TypeAdapter { get; set; }
		public Spinner EmailAddressSpinner { get; set; }
		public ArrayAdapter<String> EmailAddressAdapter { get; set; }
		public List<String> ListEmailAddress { get; set; }
		public RelativeLayout SubscriptionViewRelativeLayout { get; set; }
		public EditText MaxPerDateEditText { get; set; }
		public EditText MaxPerParticipantEditText { get; set; }
		public RelativeLayout RelativeLayoutContinuousAvailability { get; set; }
		public CheckBox SendNotificationsCheckBox { get; set; }
		public CheckBox OpenRegistrationCheckBox { get; set; }
		public CheckBox HideParticipantsCheckBox { get; set; }
		public CheckBox ContinuousAvailabilityCheckBox { get; set; }

		public EventEditAdapter(SherlockFragmentActivity activity, EventDetail eventDetail, Account account) : base()
		{
			Activity = activity;
			EventDetail = eventDetail;
			Account = account;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		/// <summary>
		/// Maps a position to one of seven row kinds. With 2 dates and 3 participants: 0 form
		/// header, 1 dates header, 2 add date, 3–4 dates, 5 participants header, 6 add participant,
		/// 7–9 participants. convertView is never reused, so every row except the form header is
		/// built anew on each call.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = null;
			if(position == EventHeaderListViewItem && headerView != null)
			{
				view = headerView;
			}
			else if(position == EventHeaderListViewItem)
			{
				view = Activity.LayoutInflater.Inflate(Resource.Layout.EventEditHeaderView, parent, false);
				headerView = view;

				RelativeLayout eventHeader = view.FindViewById<RelativeLayout>(Resource.Id.eventEditHeaderViewEventHeader);
				RelativeLayout optionsHeader = view.FindViewById<RelativeLayout>(Resource.Id.eventEditHeaderViewOptionsHeader);

				TextView eventHeaderTextview = eventHeader.FindViewById<TextView>(Resource.Id.listHeaderText);
				TextView optionsHeaderTextview = optionsHeader.FindViewById<TextView>(Resource.Id.listHeaderText);

				eventHeaderTextview.SetText(Resource.String.Event);
				optionsHeaderTextview.SetText (Resource.String.Options);


				TitleEditText = view.FindViewById<EditText>(Resource.Id.eventEditHeaderViewTitleEditText);
				TitleEditText.FocusChange += (sender, e) => {

				};

				CategoryImageView = view.FindViewById<ImageView>(Resource.Id.eventEditHeaderCategoryImageView);
				CategoryImageView.Click += async (sender, e) => {

				};

				Bitmap categoryBitmap = CategoryHelper.Instance.GetCategoryImage(EventDetail.Category);
				CategoryImageView.SetImageBitmap(categoryBitmap);

				LocationEditText = view.FindViewById<EditText>(Resource.Id.eventEditHeaderViewLocationEditText);
				DescriptionEditText = view.FindViewById<EditText>(Resource.Id.eventEditHeaderViewDescriptionEditText);
				OrganizerNameEditText = view.FindViewById<EditText>(Resource.Id.eventEditHeaderViewOrganizerNameEditText);
				// On losing focus, copies the typed name to the organizer, but only when exactly
				// one participant is flagged as organizer. With none or several, the edit stays in
				// the text box only.
				OrganizerNameEditText.FocusChange += async (object sender, View.FocusChangeEventArgs e) => {
					if(!e.HasFocus)
					{
						if(EventDetail.Participants.Count(item => item.IsOrganizer) == 1)
						{
							EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer).Name = OrganizerNameEditText.Text;
							// Refreshes the list so the organizer's participant row shows the new
							// name.
							NotifyDataSetChanged();
						}
					}
				};

				SubscriptionViewRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.eventEditHeaderOptionsSubscriptionRelativeLayout);
				MaxPerDateEditText = view.FindViewById<EditText>(Resource.Id.eventEditHeaderOptionsSubscriptionMaxPerDateEditText);
				MaxPerParticipantEditText = view.FindViewById<EditText>(Resource.Id.eventEditHeaderOptionsSubscriptionMaxPerParticipantEditText);



				EmailAddressSpinner = view.FindViewById<Spinner>(Resource.Id.eventEditHeaderViewOrganizerEmailAddressSpinner);
				// The main address is added first; other entries equal to it are skipped so it
				// appears only once.
				ListEmailAddress = new List<string>();
				ListEmailAddress.Add(Account.MainEmailAddress);
				foreach(AccountEmailAddress item in Account.EmailAddresses)
				{
					if(item.EmailAddress != Account.MainEmailAddress)
					{
						ListEmailAddress.Add(item.EmailAddress);
					}
				}

				EmailAddressAdapter = new ArrayAdapter<string>((Context)Activity, Resource.Layout.ActionBarAddressBookTitleViewOption, ListEmailAddress);
				EmailAddressAdapter.SetDropDownViewResource(Resource.Layout.ActionBarAddressBookTitleViewOption);

				EmailAddressSpinner.Adapter = EmailAddressAdapter;
				EmailAddressSpinner.ItemSelected += (sender, e) => {
					// e.Position indexes ListEmailAddress directly, which works because the
					// adapter was built from this same list in the same order. The
					// single-organizer rule of the name handler applies here too.
					string emailAddress = ListEmailAddress.ElementAt(e.Position);
					if(EventDetail.Participants.Count(item => item.IsOrganizer) == 1){
						EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer).Emailaddress = emailAddress;
						NotifyDataSetChanged();
					}
				};

				TypeSpinner = view.FindViewById<Spinner>(Resource.Id.eventEditHeaderViewTypeSpinner);
				// Entry order matters: the ItemSelected handler below treats position 2, the
				// Subscription entry, as the one that shows the subscription limits layout and
				// hides it for the other two.
				List<string> list = new List<string>();
				list.Add(EventHelper.GetEventTypeTranslation(Activity, Constants.EventTypes.Standard));
				list.Add(EventHelper.GetEventTypeTranslation(Activity, Constants.EventTypes.ChooseOne));
				list.Add(EventHelper.GetEventTypeTranslation(Activity, Constants.EventTypes.Subscription));
				TypeSpinner.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs e) => {
					if(e.Position == 2)
					{
						SubscriptionViewRelativeLayout.Visibility = ViewStates.Visible;
					}
					else
					{
						SubscriptionViewRelativeLayout.Visibility = ViewStates.Gone;
					}
				};
				TypeAdapter = new ArrayAdapter<string> ((Context)Activity, Resource.Layout.ActionBarAddressBookTitleViewOption, list);
				TypeAdapter.SetDropDownViewResource (Resource.Layout.ActionBarAddressBookTitleViewOption);
				TypeSpinner.Adapter = TypeAdapter;

				RelativeLayoutContinuousAvailability = view.FindViewById<RelativeLayout>(Resource.Id.eventEditHeaderEventOptionsContinuousAvailabilityRelativeLayout);
				SendNotificationsCheckBox = view.FindViewById<CheckBox>(Resource.Id.eventEditHeaderEventOptionsNotificationsCheckBox);
				// Each checkbox is set from EventDetail before its handler is attached, so the
				// initial assignment does not write back; afterwards every toggle updates the
				// matching option.
				SendNotificationsCheckBox.Checked = EventDetail.OptionSendNotifications;
				SendNotificationsCheckBox.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) => {
					EventDetail.OptionSendNotifications = SendNotificationsCheckBox.Checked;
				};
				HideParticipantsCheckBox = view.FindViewById<CheckBox>(Resource.Id.eventEditHeaderEventOptionsHideParticipantsCheckBox);
				HideParticipantsCheckBox.Checked = EventDetail.OptionHideParticipants;
				HideParticipantsCheckBox.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) => {
					EventDetail.OptionHideParticipants = HideParticipantsCheckBox.Checked;
				};
				OpenRegistrationCheckBox = view.FindViewById<CheckBox>(Resource.Id.eventEditHeaderEventOptionsUseOpenRegistrationCheckBox);
				OpenRegistrationCheckBox.Checked = EventDetail.OptionUseOpenRegistration;
				OpenRegistrationCheckBox.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) => {
					EventDetail.OptionUseOpenRegistration = OpenRegistrationCheckBox.Checked;
				};
				ContinuousAvailabilityCheckBox = view.FindViewById<CheckBox>(Resource.Id.eventEditHeaderEventOptionsContinuousAvailabilityCheckBox);
				ContinuousAvailabilityCheckBox.Checked = EventDetail.OptionAlwaysAllowResponses;
				ContinuousAvailabilityCheckBox.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) => {
					EventDetail.OptionAlwaysAllowResponses = ContinuousAvailabilityCheckBox.Checked;
				};
			}
			else if(position == DateHeaderListViewItem)
			{
				view = ListViewItemHelper.CreateListHeader(Activity, parent, string.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, Resource.String.Dates), EventDetail.Dates.Count), true);
			}
			else if(position == DateAddListViewItem)
			{
				view = ListViewItemHelper.CreateEditListItem((SherlockFragmentActivity)Activity, parent, Resource.String.add_date);
			}
			else if(position > DateAddListViewItem && position < ParticipantsHeaderListViewItem)
			{
				// Dates start one row after the add-date item, so the first date row (position 3)
				// maps to Dates index 0.
				EventDate eventDate = EventDetail.Dates.ElementAt(position - (DateAddListViewItem + 1));
				view = ListViewItemHelper.CreateDateRow(Activity, parent, eventDate, false);
			}
			else if(position == ParticipantsHeaderListViewItem)
			{
				view = ListViewItemHelper.CreateListHeader(Activity, parent, string.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, Resource.String.Participants), EventDetail.Participants.Count), true);
			}
			else if(position == ParticipantsAddListViewItem)
			{
				view = ListViewItemHelper.CreateEditListItem((SherlockFragmentActivity)Activity, parent, Resource.String.please_add_at_least_one_participant_to_the_event);
			}
			else if(position > ParticipantsAddListViewItem)
			{
				// Participants are zero-based from the row after the add-participant item; with 2
				// dates, position 7 maps to Participants[0].
				var participant = EventDetail.Participants[position - (ParticipantsAddListViewItem + 1)];
				view = ListViewItemHelper.CreateParticipantRow(Activity, parent, participant, false, true);
			}
			return view;
		}

		/// <summary>
		/// Total rows are the add-participant index plus one per participant plus one, so with 2
		/// dates and 3 participants it is 6 + 3 + 1 = 10.
		/// </summary>
		public override int Count
		{
			get
			{
				return ParticipantsAddListViewItem + EventDetail.Participants.Count + 1;
			}
		}

		public override Object this[int index]
		{
			get
			{
				return 4;
			}
		}

		public int EventHeaderListViewItem
		{
			get
			{
				return 0;
			}
		}

		public int DateHeaderListViewItem
		{
			get
			{
				return EventHeaderListViewItem + 1;
			}
		}

		public int DateAddListViewItem
		{
			get
			{
				return DateHeaderListViewItem + 1;
			}
		}

		/// <summary>
		/// Moves with the number of dates: the add-date index plus one row per date plus one, so
		/// with no dates the participants header sits at position 3.
		/// </summary>
		public int ParticipantsHeaderListViewItem
		{
			get
			{
				return DateAddListViewItem + EventDetail.Dates.Count + 1;
			}
		}

		public int ParticipantsAddListViewItem
		{
			get
			{
				return ParticipantsHeaderListViewItem + 1;
			}
		}

		/// <summary>
		/// Returns true only for date rows and sets position to the offset from the add-date row,
		/// which starts at 1: the first date row (index 3) yields 1, and GetView reads
		/// Dates[position - 1] for that row.
		/// </summary>
		public bool IsDateIndex(int index, out int position)
		{
			position = 0;
			if(index > DateAddListViewItem && index < ParticipantsHeaderListViewItem)
			{
				position = index - (DateAddListViewItem);
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true for any index past the add-participant row, including indexes beyond Count.
		/// With 2 dates, index 7 yields 1, and GetView reads Participants[position - 1] for that
		/// row.
		/// </summary>
		public bool IsParticipantIndex(int index, out int position)
		{
			position = 0;
			if(index > ParticipantsAddListViewItem)
			{
				position = index - (ParticipantsAddListViewItem);
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
