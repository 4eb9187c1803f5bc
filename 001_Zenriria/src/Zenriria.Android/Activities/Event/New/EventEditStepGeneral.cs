/*
 * Drives the general step of creating or editing an event: it inflates the form, fills each field
 * from the shared EventDetail and wires handlers that write edits straight back into it. Title,
 * description, location, organizer name and sender address update EventDetail as the user types or
 * selects, but the option check boxes are only copied back when NextClick runs. Tapping the
 * category or appointment-type row loads another step fragment that shares the same EventDetail.
 * OnResume then refreshes the type text and category image so those choices show on return.
 * NextClick validates through EventBL and moves on to the dates step.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Model;
using Java.Lang;
using Xamarin. ActionbarSherlockBinding.App;

namespace Zenriria
{
    public class EventEditStepGeneral : EventEditStepBase
	{
		BaseAdvancedAdapter Adapter;
		ListView ListView;

		private TextView OrganizerParticipantNameTextView { get; set; }

		private TextView OrganizerParticipantEmailAddressTextView { get; set; }

		private TextView AppointmentTypeTextView { get; set; }
		
		private EditText TitleEditText { get; set; }
		
		private EditText DescriptionEditText { get; set; }
		
		private EditText OrganizerNameEditText { get; set; }
		
		private EditText LocationEditText { get; set; }
		
		private ImageView TypeImage { get; set; }
		
		private Spinner TypeSpinner { get; set; }
		private ArrayAdapter<string> TypeAdapter { get; set; }
		
		private Spinner EmailAddressSpinner { get; set; }
		private ArrayAdapter<string> EmailAddressAdapter { get; set; }
		private List<string> ListEmailAddress { get; set; }

		private RelativeLayout RelativeLayoutContinuousAvailability { get; set; }
		
		private RelativeLayout RelativeLayoutOpenRegistration { get; set; }
		
		private CheckBox NotificationByRepliesCheckBox { get; set; }
		
		private CheckBox HideParticipantsCheckBox { get; set; }
		
		private CheckBox OpenRegistrationCheckBox { get; set; }
		
		private CheckBox ParticipantsChangeAvailabilityCheckBox { get; set; }

		/// <summary>
		/// ShowNext, ShowCancel and ShowBack are set here, before any view exists. Cancel is
		/// offered only when IsEditingExistingEvent is false.
		/// </summary>
		public EventEditStepGeneral()
		{
			this.ShowNext = true;

			if (IsEditingExistingEvent)
			{
				this.ShowCancel = false;
			}
			else
			{
				this.ShowCancel = true;
			}

			this.ShowBack = false;
		}

		#region Methods

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate (Resource.Layout.EventEditGeneral, container, false);

			SetTitleTextView (view);
			SetLocationTextView (view);
			SetDescriptionTextView (view);

			SetOrganizerNameTextView (view);
			SetEmailAddressSpinner (view);

			SetActivityViews (view);

			SetAppointmentTypeViews (view);
			
			SetOptionViews (view);

			return view;
		}

		/// <summary>
		/// Inits the views.
		/// </summary>
		private void SetTitleTextView (View view)
		{
			TitleEditText = view.FindViewById<EditText> (Resource.Id.eventEditGeneralTitleEditText);
			TitleEditText.Text = EventDetail.Title;
			TitleEditText.AfterTextChanged += delegate {
				EventDetail.Title = TitleEditText.Text;
			};
		}

		private void SetLocationTextView (View view)
		{
			LocationEditText = view.FindViewById<EditText> (Resource.Id.eventEditGeneralLocationEditText);

			// A fresh location object is used when the event has none. It is only attached to
			// EventDetail.Locations once the user types.
			EventLocation location = new EventLocation ();

			if (EventDetail.Locations.Count > 0) {
				location = EventDetail.Locations.FirstOrDefault ();
				LocationEditText.Text = location.Name;
			}

			// The same location object is added on the first edit and removed again when the text
			// becomes blank or whitespace, so this field never leaves an empty-named entry in the
			// list. Typing again re-adds it.
			LocationEditText.AfterTextChanged += delegate {
				if (!EventDetail.Locations.Contains (location)) {
					EventDetail.Locations.Add (location);
				}

				location.Name = LocationEditText.Text;

				if (string.IsNullOrWhiteSpace (location.Name)) {
					EventDetail.Locations.Remove (location);
				}
			};
		}

		private void SetDescriptionTextView (View view)
		{
			DescriptionEditText = view.FindViewById<EditText> (Resource.Id.eventEditGeneralDescriptionEditText);
			DescriptionEditText.Text = EventDetail.Description;
			DescriptionEditText.AfterTextChanged += delegate {
				EventDetail.Description = DescriptionEditText.Text;
			};
		}

		/// <summary>
		/// Inits the activity views.
		/// </summary>
		private void SetActivityViews (View view)
		{
			TypeImage = view.FindViewById<ImageView> (Resource.Id.eventEditEditGeneralTypeImageView);

			// The image is set here and again in OnResume, because the category can change in the
			// fragment that the row below opens.
			var bitmap = CategoryHelper.Instance.GetCategoryImage (EventDetail.Category);
			TypeImage.SetImageBitmap (bitmap);

			var generalTypeRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.eventEditGeneralTypeRelativeLayout);
			generalTypeRelativeLayout.Click += delegate {
				this.SherlockActivity.LoadFragment (new EventEditStepCategory {
					EventDetail = this.EventDetail
				});
			};
		}

		/// <summary>
		/// Inits the activity views.
		/// </summary>
		private void SetAppointmentTypeViews (View view)
		{
			AppointmentTypeTextView = view.FindViewById<TextView> (Resource.Id.eventEditGeneralTypeTextView);
			
			var typeRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.eventEditGeneralAppointmentTypeRelativeLayout);

			// The type can be changed only for new, draft or planned events, or for
			// continuous-availability ones. Otherwise the row is disabled and its chevron hidden,
			// so it reads as fixed.
			if (EventDetail.Status == Constants.EventStatus.New || EventDetail.Status == Constants.EventStatus.Draft
				|| EventDetail.Status == Constants.EventStatus.Planned || EventDetail.Type == Constants.EventTypes.ContinuousAvailability)
			{
				typeRelativeLayout.Click += delegate {
					this.SherlockActivity.LoadFragment (new Zenriria.Activities.Event.EditNew.EventEditStepType {
						EventDetail = this.EventDetail
					});
				};
			}
			else
			{
				typeRelativeLayout.Enabled = false;
				view.FindViewById<ImageView> (Resource.Id.eventEditGeneralAppointmentTypeChevronImageView).Visibility = ViewStates.Gone;
			}
		}

		private void SetOrganizerNameTextView (View view)
		{
			OrganizerNameEditText = view.FindViewById<EditText> (Resource.Id.eventEditGeneralOrganizerEditText);
			OrganizerNameEditText.Text = EventDetail.Organizer.Name;
			// When the field loses focus, the organizer participant's name is synced again. This
			// only happens when exactly one participant is flagged as organizer.
			OrganizerNameEditText.FocusChange += delegate(object sender, View.FocusChangeEventArgs e) {
				if(!e.HasFocus)
				{
					if(this.EventDetail.Participants.Count(item => item.IsOrganizer) == 1)
					{
						this.EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer).Name = OrganizerNameEditText.Text;
					}
				}
			};
			
			// With exactly one organizer participant, that participant's name, and its row label
			// if that view exists, follow each keystroke. EventDetail.Organizer.Name is updated in
			// every case, even when there are zero or several organizer participants.
			OrganizerNameEditText.AfterTextChanged += delegate {
				if(this.EventDetail.Participants.Count(item => item.IsOrganizer) == 1)
				{
					var organiser = this.EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer);
					organiser.Name = this.OrganizerNameEditText.Text;
					
					if(this.OrganizerParticipantNameTextView != null)
					{
						this.OrganizerParticipantNameTextView.Text = organiser.Name; 
					}
				}
				
				EventDetail.Organizer.Name = OrganizerNameEditText.Text;
			};
		}

		private void SetEmailAddressSpinner (View view)
		{
			EmailAddressSpinner = view.FindViewById<Spinner> (Resource.Id.eventEditGeneralEmailEditText);

			// The main address is added first, so it sits at position 0. Other account addresses
			// follow, and any equal to the main one is skipped so it is not listed twice.
			ListEmailAddress = new List<string> ();
			ListEmailAddress.Add (Account.MainEmailAddress);

			foreach (var emailAddress in Account.EmailAddresses) {
				if (emailAddress.EmailAddress != Account.MainEmailAddress) {
					ListEmailAddress.Add (emailAddress.EmailAddress);
				}
			}

			EmailAddressAdapter = new ArrayAdapter<string> (this.Activity, Resource.Layout.SpinnerItemDetailSmall, ListEmailAddress);
			EmailAddressAdapter.SetDropDownViewResource (Resource.Layout.SpinnerItemDetailSmall);
			EmailAddressSpinner.Adapter = EmailAddressAdapter;

			// The spinner position maps straight back into ListEmailAddress because the adapter
			// was built from that same list. The chosen address goes to the organizer participant
			// when there is exactly one, and always to EventDetail.Organizer.
			EmailAddressSpinner.ItemSelected += delegate(object sender, AdapterView.ItemSelectedEventArgs e) {

				var emailaddress = ListEmailAddress.ElementAt (e.Position);
				
				if(this.EventDetail.Participants.Count(item => item.IsOrganizer) == 1)
				{
					var organiser = this.EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer);
					organiser.Emailaddress = emailaddress;
					
					if(this.OrganizerParticipantEmailAddressTextView != null)
					{
						this.OrganizerParticipantEmailAddressTextView.Text = emailaddress; 
					}
				}
				
				EventDetail.Organizer.Emailaddress = emailaddress;
			};

			// Preselects the organizer's stored address. Setting the selection may fire
			// ItemSelected, which writes that address back through the handler above.
			EmailAddressSpinner.SetSelection (EmailAddressAdapter.GetPosition (EventDetail.Organizer.Emailaddress));
		}

		private void SetOptionViews (View view)
		{
			var eventEditGeneralOptionsLinearLayout = view.FindViewById<LinearLayout> (Resource.Id.eventEditGeneralOptionsLayout);
			var eventEditGeneralScrollView = view.FindViewById<ScrollView> (Resource.Id.eventEditGeneralScrollView);

			var showOptionsTextView = view.FindViewById<TextView> (Resource.Id.eventEditGeneralShowOptionsTextView);
			showOptionsTextView.Text = LanguageHelper.GetTranslation (this.Activity, TranslationNames.ShowMoreOptions);

			// Each tap toggles the extra option block between gone and visible and swaps the label
			// text to match.
			showOptionsTextView.Click += delegate {
				if (eventEditGeneralOptionsLinearLayout.Visibility == ViewStates.Gone) {
					eventEditGeneralOptionsLinearLayout.Visibility = ViewStates.Visible;
					showOptionsTextView.Text = LanguageHelper.GetTranslation (this.Activity, TranslationNames.HideMoreOptions);
					// Scrolls down 1000 px so the newly shown options come into view. On SDK 14
					// and later, a second ScrollBy runs when a view animation with a 300 ms start
					// delay ends, after the expanded block has had time to lay out.
					eventEditGeneralScrollView.SmoothScrollBy (0, 1000);

					if ((int)Build.VERSION.SdkInt >= 14) {
						eventEditGeneralScrollView.Animate()
						.SetStartDelay(300)
						.WithEndAction(new Runnable (() => {
							eventEditGeneralScrollView.ScrollBy(0, 1000);
						}));
					}
				} else {
					eventEditGeneralOptionsLinearLayout.Visibility = ViewStates.Gone;
					showOptionsTextView.Text = LanguageHelper.GetTranslation (this.Activity, TranslationNames.ShowMoreOptions);
				}
			};

			NotificationByRepliesCheckBox = view.FindViewById<CheckBox> (Resource.Id.eventEditGeneralNotificationCheckBox);
			HideParticipantsCheckBox = view.FindViewById<CheckBox> (Resource.Id.eventEditGeneralHideParticipantsCheckBox);
			OpenRegistrationCheckBox = view.FindViewById<CheckBox> (Resource.Id.eventEditGeneralOpenRegistrationCheckBox);
			ParticipantsChangeAvailabilityCheckBox = view.FindViewById<CheckBox> (Resource.Id.eventEditGeneralParticipantsChangeAvailabilityCheckBox);

			// The check boxes are loaded from EventDetail here but written back only in NextClick,
			// so leaving this step by any other route keeps the earlier option values.
			NotificationByRepliesCheckBox.Checked = EventDetail.OptionSendNotifications;
			HideParticipantsCheckBox.Checked = EventDetail.OptionHideParticipants;
			OpenRegistrationCheckBox.Checked = EventDetail.OptionUseOpenRegistration;
			ParticipantsChangeAvailabilityCheckBox.Checked = EventDetail.OptionAlwaysAllowResponses;

			view.FindViewById<TextView> (Resource.Id.eventEditGeneralNotificationTextView).Text = LanguageHelper.GetTranslation (this.Activity, TranslationNames.NotifyMeForEachReaction);
			view.FindViewById<TextView> (Resource.Id.eventEditGeneralHideParticipantsTextView).Text = LanguageHelper.GetTranslation (this.Activity, TranslationNames.HideParticipantsFromOtherParticipants);
			view.FindViewById<TextView> (Resource.Id.eventEditGeneralOpenRegistrationTextView).Text = LanguageHelper.GetTranslation (this.Activity, TranslationNames.ParticipantsMayChangeTheirAvailability);
			view.FindViewById<TextView> (Resource.Id.eventEditGeneralParticipantsChangeAvailabilityTextView).Text = LanguageHelper.GetTranslation (this.Activity, TranslationNames.AllowReactionsAfterEndDate);

			// The row for allowing reactions after the end date is shown only for expired events.
			if (EventDetail.Status != Constants.EventStatus.Expired) {
				view.FindViewById<RelativeLayout> (Resource.Id.eventEditGeneralParticipantsChangeAvailabilityRelativeLayout).Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Called from OnResume. It relies on OnCreateView having already bound
		/// AppointmentTypeTextView and TypeImage.
		/// </summary>
		private void SetViewDataOnResume ()
		{
			SetTypeTextViewText ();
			
			var bitmap = CategoryHelper.Instance.GetCategoryImage (EventDetail.Category);
			TypeImage.SetImageBitmap (bitmap);
		}

		public override void OnResume ()
		{
			base.OnResume ();

			SetViewDataOnResume ();
		}

		private void SetTypeTextViewText ()
		{
			AppointmentTypeTextView.Text = EventHelper.GetEventTypeTranslation (this.Activity, EventDetail.Type);
		}

		#endregion

		#region Override Methods

		public override void NextClick ()
		{
			// Copies the check box states into EventDetail before validation, so the validator
			// sees the current options.
			EventDetail.OptionSendNotifications = NotificationByRepliesCheckBox.Checked;
			EventDetail.OptionHideParticipants = HideParticipantsCheckBox.Checked;
			EventDetail.OptionUseOpenRegistration = OpenRegistrationCheckBox.Checked;
			EventDetail.OptionAlwaysAllowResponses = ParticipantsChangeAvailabilityCheckBox.Checked;
			EventDetail.OptionUseOpenRegistration = true;

			this.HideKeyboard ();

			try {
				// Moves to the dates step only when validation returns true. A ZenririaException
				// thrown during validation is shown in a dialog, and the user stays on this step.
				if (new EventBL().ValidateEventGeneralStep (this.EventDetail)) {
					this.LoadFragment (new EventEditDates {
						EventDetail = this.EventDetail
					});
				}
			} catch (ZenririaException ex) {
				new MessageBoxHelper (this.Activity).ExceptionDialog (ex);
			}
		}

		public override string GetTitle ()
		{
			return LanguageHelper.GetTranslation (this.Activity, TranslationNames.Create);
		}

		#endregion
	}
}
