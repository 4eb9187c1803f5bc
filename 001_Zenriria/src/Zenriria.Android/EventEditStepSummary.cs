/*
 * Builds the summary screen that ends the event edit wizard and saves the event from it.
 * OnCreateView inflates the layout into SummaryView, and RefreshAllCells then fills the address,
 * participant, location and date sections from EventDetail, so those fill methods need SummaryView
 * to be set first. Each section's edit button either opens that step as a new fragment with only
 * Back shown (existing event) or goes back to the earlier step (new event). NextClick leads
 * through ShowSaveDialog to Save, which either closes all edit fragments or goes on to ShareEvent
 * with the server's updated event.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Model;
using Zenriria.BL;
using Zenriria.AL;
using Zenriria.AL.Infrastructure;
using Zenriria.AL.Views;


namespace Zenriria
{
    public class EventEditStepSummary : EventEditStepBase
    {
        #region Constructors

        /// <summary>
        /// Cancel depends on IsEditingExistingEvent as it stands when this constructor body runs,
        /// and Next is labelled as saving the event.
        /// </summary>
        public EventEditStepSummary()
        {
            ShowNext = true;

            if (IsEditingExistingEvent)
            {
                ShowCancel = false;
            }
            else
            {
                ShowCancel = true;
            }

			NextButtonResourceId = Resource.String.step_save_event;
        }

		/// <summary>
		/// Sets the editing flag from the argument, never shows Cancel, and labels Next as sending
		/// the event.
		/// </summary>
		public EventEditStepSummary(bool isEditingExistingEvent)
		{
			IsEditingExistingEvent = isEditingExistingEvent;
			ShowNext = true;
			ShowCancel = false;

			NextButtonResourceId = Resource.String.step_send_event;
		}

        #endregion

        #region Properties

        /// <summary>
        /// Kept from OnCreateView; SummaryView is the root that every FindViewById call in the fill
        /// methods searches.
        /// </summary>
        LayoutInflater Inflater;
        View SummaryView;

        public View ContextMenuEventDateView { get; set; }
        public View ContextMenuEventParticipantView { get; set; }

        #endregion
		
        #region Override Methods

        /// <summary>
        /// The view is inflated without attaching it to the container, and all cells are filled
        /// before it is returned.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Inflater = inflater;
            SummaryView = inflater.Inflate(Resource.Layout.even_edit_summary_layout, container, false);

            RefreshAllCells();

            return SummaryView;
        }

        /// <summary>
        /// Called once per inflated view, so each edit button gets exactly one Click handler;
        /// calling it again on the same view would add more handlers and append duplicate rows to
        /// the lists.
        /// </summary>
        void RefreshAllCells()
		{
			SetDeleteConceptButton();
            SetAppointmentHeaderAndEditViews();
            SetAppointmentCell();
            SetParticipantsHeaderAndEditViews();
            SetParticipantListView();
            SetLocationsHeaderAndEditViews();
            SetLocationsListView();
            SetDatesHeaderAndEditViews();
            SetDatesListView();
        }

		void SetDeleteConceptButton ()
		{
		}

		/// <summary>
		/// Asks for confirmation and, on the positive button, deletes DeviceManager's current event
		/// rather than this fragment's EventDetail.
		/// </summary>
		void DeleteConcept ()
		{
			var mb = new MessageBoxHelper (Activity);
			var title = LanguageHelper.GetTranslation (Activity, TranslationConstants.DO_YOU_WANT_TO_REMOVE_THIS_EVENT_QUESTION);
			var message = LanguageHelper.GetTranslation (Activity, TranslationConstants.REMOVE_EVENT_MESSAGE);
			var positiveText = LanguageHelper.GetTranslation (Activity, TranslationConstants.DELETE);
			var negativeText = LanguageHelper.GetTranslation (Activity, TranslationConstants.CANCEL);
			var dialog = mb.GetConfirmationMessageBox (title, message, negativeText, positiveText);
			Android.Support.V4.App.FragmentTransaction ft = Activity.SupportFragmentManager.BeginTransaction ();
			dialog.Show (ft, "dialog_fragment");

			dialog.PositiveEventHandler += async delegate (object sender, DialogClickEventArgs e) {
				EventBL eventBl = new EventBL();
				try
				{
					// On success, a toast is shown, the shared RefreshEventList flag is set and
					// all edit fragments are removed; a ZenririaException leaves the screen open
					// and shows an error dialog.
					var response = await eventBl.DeleteEvent(DeviceManager.Instance.CurrentEventDetail);
					
					ToastHelper.ShowEventRemoved(SherlockActivity, DeviceManager.Instance.CurrentEventDetail);
					DeviceManager.Instance.RefreshEventList = true;
					RemoveAllEditFragments();
				}
				catch (ZenririaException ex)
               {
                   var mb2 = new MessageBoxHelper(this.Activity);  
                   mb2.ExceptionDialog(ex);
               }
			};
		}

        void SetAppointmentHeaderAndEditViews()
        {
            SummaryView.FindViewById<TextView>(Resource.Id.step_address_header).Text = LanguageHelper.GetTranslation(Activity, TranslationConstants.ADDRESS).ToUpper();

            // Both branches work on the same EventDetail, so changes made in the opened step are
            // on the object this summary reads.
            SummaryView.FindViewById<TextView>(Resource.Id.step_address_edit_button).Click += (sender, e) =>
                {
                    if (IsEditingExistingEvent)
                    {
                        var eventEditStepOverview = new EventEditStepGeneral();
                        eventEditStepOverview.ShowNext = false;
                        eventEditStepOverview.ShowCancel = false;
                        eventEditStepOverview.ShowBack = true;
                        eventEditStepOverview.EventDetail = EventDetail;
                        LoadFragment(eventEditStepOverview);
                        return;
                    }else
                    {
                        PopBackToGeneralFragment();
                    }
                };
        }

        void SetAppointmentCell()
        {
            var bitmap = CategoryHelper.Instance.GetCategoryImage(EventDetail.Category);
            SummaryView.FindViewById<ImageView>(Resource.Id.step_address_category_image).SetImageBitmap(bitmap);

            SummaryView.FindViewById<TextView>(Resource.Id.step_address_title).Text = EventDetail.Title;


            // A blank or whitespace-only description hides the description view instead of leaving
            // an empty line.
            if (!string.IsNullOrWhiteSpace(EventDetail.Description))
            {
                SummaryView.FindViewById<TextView>(Resource.Id.step_address_description).Text = EventDetail.Description;
            }
            else
            {
                SummaryView.FindViewById<TextView>(Resource.Id.step_address_description).Visibility = ViewStates.Gone;
            }
        }

        void SetParticipantsHeaderAndEditViews()
        {
            // The label is followed by the participant count and upper-cased as a whole, e.g.
            // "Participants" with 3 people becomes "PARTICIPANTS (3)".
            SummaryView.FindViewById<TextView>(Resource.Id.step_participant_header).Text = string.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, TranslationConstants.PARTICIPANTS), EventDetail.Participants.Count).ToUpper();
            SummaryView.FindViewById<TextView>(Resource.Id.step_participant_edit_button).Click += (sender, e) =>
            {
                if (IsEditingExistingEvent)
                {
                    var eventEditStepOverview = new EventEditStepParticipants();
                    eventEditStepOverview.ShowNext = false;
                    eventEditStepOverview.ShowCancel = false;
                    eventEditStepOverview.ShowBack = true;
                    eventEditStepOverview.EventDetail = EventDetail;
                    LoadFragment(eventEditStepOverview);
                }else
                {
                    PopBackToParticipantsFragment();
                }

            };

        }

        void SetParticipantListView()
        {
            var participantsLinearLayout = SummaryView.FindViewById<LinearLayout>(Resource.Id.step_participant_list);

            // With no participants, a single placeholder cell without image or second line is
            // added instead.
            if (EventDetail.Participants.Count == 0)
            {
                participantsLinearLayout.AddView(GetCell(null, LanguageHelper.GetTranslation(Activity, TranslationConstants.YOU_NEED_TO_INVITE), null));
            }
            else
            {
                // Rows are sorted by Name; ToList makes a copy, so the order of
                // EventDetail.Participants is not changed.
                EventDetail.Participants.OrderBy(x => x.Name).ToList().ForEach(x =>
                {
                    // Every row starts with the generic person icon; it is replaced by a circular
                    // contact photo only when the contact list with bitmaps is loaded and a bitmap
                    // is found for this name and email.
                    var person = Resources.GetDrawable(Resource.Drawable.person_icon_48);

                    if (LocalContactsHelper.Instance.DeviceContactListWithBitmap != null)
                    {
						var bmp = LocalContactsHelper.Instance.GetContactBitmap(x.Name, x.Emailaddress);
                        if (bmp != null)
                        {
                            person = new CircleDrawable(bmp);
                        }
                    }

                    participantsLinearLayout.AddView(GetParticipantCell(person, x.Name, x.Emailaddress));
                });

            }

            

        }

        View GetParticipantCell(Drawable image, string name, string emailAddress)
        {
            // Inflated with no parent, so the cell is only placed when the caller adds it to the
            // list layout.
            var parentView = ((Activity)Activity).LayoutInflater.Inflate(Resource.Layout.event_edit_invite_contact_cell, null);

            parentView.FindViewById<ImageView>(Resource.Id.invite_contact_image).SetImageDrawable(image);
			parentView.FindViewById<TextView>(Resource.Id.invite_contact_name).Text = name;
            parentView.FindViewById<TextView>(Resource.Id.invite_contact_emailaddress).Text = emailAddress;
            // The delete icon is switched to visible, but no click handler is attached here.
            parentView.FindViewById<ImageView>(Resource.Id.invite_contact_delete).Visibility = ViewStates.Visible;

            return parentView;
        }

        void SetLocationsHeaderAndEditViews()
        {
			// When no location has a non-blank name, the whole header bar is hidden and no edit
			// handler is attached.
			if (!HasValidLocation()) {
				SummaryView.FindViewById<RelativeLayout> (Resource.Id.step_location_header_bar).Visibility = ViewStates.Gone;
				return;
			}

            // Exactly one location shows the singular label without a count; otherwise the plural
            // label gets the count, e.g. 2 locations gives "LOCATIONS (2)".
            if (EventDetail.Locations.Count == 1)
            {
                SummaryView.FindViewById<TextView>(Resource.Id.step_location_header).Text = LanguageHelper.GetTranslation(Activity, TranslationConstants.LOCATION).ToUpper();
            }
            else
            {
                SummaryView.FindViewById<TextView>(Resource.Id.step_location_header).Text = string.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, TranslationConstants.LOCATIONS), EventDetail.Locations.Count).ToUpper();
            }

            // Locations are edited in the same general step as the address, so this handler
            // matches the address edit button.
            SummaryView.FindViewById<TextView>(Resource.Id.step_location_edit_button).Click += (sender, e) =>
                {
                    if (IsEditingExistingEvent)
                    {
                        var eventEditStepOverview = new EventEditStepGeneral();
                        eventEditStepOverview.ShowNext = false;
                        eventEditStepOverview.ShowCancel = false;
                        eventEditStepOverview.ShowBack = true;
                        eventEditStepOverview.EventDetail = EventDetail;
                        LoadFragment(eventEditStepOverview);
                    }else
                    {
                        PopBackToGeneralFragment();
                    }
                };

        }

        void SetLocationsListView()
        {
			// Uses the same test as the header, so the list and its header bar are hidden
			// together.
			if (!HasValidLocation()) {
				SummaryView.FindViewById<LinearLayout> (Resource.Id.step_location_list).Visibility = ViewStates.Gone;
				return;
			}

            var locationLinearLayout = SummaryView.FindViewById<LinearLayout>(Resource.Id.step_location_list);

            if (EventDetail.Locations == null || EventDetail.Locations.Count == 0)
            {
                locationLinearLayout.AddView(GetCell(null, LanguageHelper.GetTranslation(Activity, TranslationConstants.YOU_NEED_TO_INVITE), null));
                return;
            }

            // Locations keep their stored order, each shown with the location icon, its name and
            // its address.
            EventDetail.Locations.ForEach(x =>
                {
                    var location = Resources.GetDrawable(Resource.Drawable.location_icon_48);

                    locationLinearLayout.AddView(GetCell(location, x.Name, x.Address));
                });
        }

		/// <summary>
		/// True only for a non-null, non-empty list that has at least one location with a non-blank
		/// name; a list whose locations are all unnamed counts as having no location.
		/// </summary>
		private bool HasValidLocation ()
		{
			if (EventDetail.Locations == null)
				return false;

			if (EventDetail.Locations.Count == 0)
				return false;

			if (EventDetail.Locations.Any(x => !string.IsNullOrWhiteSpace(x.Name)))
				return true;

			return false;
		}

        void SetDatesHeaderAndEditViews()
        {
            // The count comes from EventDetail.Dates directly, so a null Dates list would throw
            // here before the list is built.
            SummaryView.FindViewById<TextView>(Resource.Id.step_date_header).Text = string.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, TranslationConstants.DATES), EventDetail.Dates.Count).ToUpper();
            SummaryView.FindViewById<TextView>(Resource.Id.step_date_edit_button).Click += (sender, e) =>
                {
                    if (IsEditingExistingEvent)
                    {
                        EventEditDates eventEditDates = new EventEditDates();
                        eventEditDates.ShowNext = false;
                        eventEditDates.ShowCancel = false;
                        eventEditDates.ShowBack = true;
                        eventEditDates.EventDetail = EventDetail;
                        LoadFragment(eventEditDates);
                    }else
                    {
                        PopBackToDatesFragment();
                    }
                };

		}

        void SetDatesListView()
        {
            var datesLinearLayout = SummaryView.FindViewById<LinearLayout>(Resource.Id.step_date_list);

            if (EventDetail.Dates.Count == 0)
            {
                datesLinearLayout.AddView(GetCell(null, LanguageHelper.GetTranslation(Activity, TranslationConstants.YOU_NEED_TO_INVITE), null));
                return;
            }

            // Dates are shown in order of StartDateTime; each row's image is derived from that
            // start time and its second line is the date's Text.
            EventDetail.Dates.OrderBy(x => x.StartDateTime).ToList().ForEach(x =>
                {
                    datesLinearLayout.AddView(GetCell(GetDateImageDrawable(x.StartDateTime), GetDateString(x), x.Text));
                });
        }

        /// <summary>
        /// Only exceptions thrown while building the dialog reach this catch; Save is async void
        /// and handles its own ZenririaException.
        /// </summary>
        public override void NextClick()
        {
            try
            {
                ShowSaveDialog();
            }
            catch (ZenririaException ex)
            {
                var mb = new MessageBoxHelper(this.Activity);
                mb.ExceptionDialog(ex);
            }
        }

        public override string GetTitle()
        {
            return LanguageHelper.GetTranslation(Activity, TranslationConstants.SUMMARY);
        }

        #endregion

        #region Save

        /// <summary>
        /// An existing event whose status is neither Normal nor Announced is saved at once as a
        /// non-concept, with no dialog.
        /// </summary>
        public void ShowSaveDialog()
        {
            if ((IsEditingExistingEvent) && EventDetail.Status != EventStatus.Normal && EventDetail.Status != EventStatus.Announced)
            {
                Save();
                return;
            }

            string message = LanguageHelper.GetTranslation(Activity, TranslationConstants.SAVE_CHANGES_CONFIRMATION);
            string no = LanguageHelper.GetTranslation(Activity, TranslationConstants.NO);
            string saveAsConcept = LanguageHelper.GetTranslation(Activity, TranslationConstants.YES_AND_SAVE_THE_CONCEPT);
            string cancel = LanguageHelper.GetTranslation(Activity, TranslationConstants.CANCEL);
            var saveDialogConfirmationBox = new AlertDialog.Builder(Activity);
            saveDialogConfirmationBox.SetMessage(message);
            saveDialogConfirmationBox.SetCancelable(true);

            // Neutral saves as a concept, Negative saves normally, and Positive only closes the
            // dialog without saving.
            saveDialogConfirmationBox.SetNeutralButton(saveAsConcept, (sender, e) =>
            {
                Save(saveAsConcept: true);
            });

            saveDialogConfirmationBox.SetNegativeButton(no, (sender, e) =>
            {
                Save();
            });

            saveDialogConfirmationBox.SetPositiveButton(cancel, (sender, e) =>
            {

            });

            saveDialogConfirmationBox.Show();
        }

		/// <summary>
		/// async void, so callers cannot await it; every outcome, error dialogs included, is
		/// handled inside.
		/// </summary>
		public async void Save(bool saveAsConcept = false)
		{
			try
			{
				var eventBL = new EventBL();
				var updatedEvent = await eventBL.EditEvent (EventDetail, saveAsConcept);
				DeviceManager.Instance.RefreshEventList = true;

				// Saving as a concept, or an event that cannot be saved as a concept, ends the
				// wizard; e.g. choosing No on an event with CanSaveAsConcept true goes to the else
				// branch and into sharing.
				if ((saveAsConcept) || (!EventDetail.CanSaveAsConcept))
				{
					RemoveAllEditFragments();
				}
				else
				{
					// The server's returned event replaces EventDetail and becomes DeviceManager's
					// current event, with a list item built from the organizer's keys, before
					// sharing starts.
					EventDetail = updatedEvent;
					DeviceManager.Instance.CurrentEventDetail = EventDetail;
                    DeviceManager.Instance.CurrentListItemEvent = new EventListItem()
                    {
                        OrganizerKey = EventDetail.Organizer.OrganizerKey,
                        ParticipantKey = EventDetail.Organizer.ParticipantKey
                    };
					ShareEvent();
				}
			}
			catch (ZenririaException ex)
			{
				var mb = new MessageBoxHelper(this.Activity);
				mb.ExceptionDialog(ex);
			}
		}

		/// <summary>
		/// Also async void; ShareEvent reads EventDetail as Save left it, so Save must assign the
		/// updated event before calling it.
		/// </summary>
		public async void ShareEvent()
		{
			// An event without an open registration link asks for one first, and EventDetail is
			// replaced by the result so the share screen gets the link.
			if (string.IsNullOrEmpty(EventDetail.OpenRegistrationLink))
			{
				try
				{
					var eventBl = new EventBL();
					var resultEventDetail = await eventBl.SetOpenRegistration(EventDetail);
					EventDetail = resultEventDetail;
				}
				catch (ZenririaException ex)
				{
					var mb = new MessageBoxHelper(this.Activity);
					mb.ExceptionDialog(ex);
					// When the registration request fails, the error is shown and the share
					// fragment is not opened.
					return;
				}
			}
            
			// The share screen gets the current EventDetail, is marked as not an existing event,
			// and shows Next without Back.
			var fragmentEventsFinished = new ShareEventFragment(false);

            fragmentEventsFinished.IsExistingEvent = false;
			fragmentEventsFinished.ShowNext = true;
			fragmentEventsFinished.ShowBack = false;
			fragmentEventsFinished.EventDetail = EventDetail;

			LoadFragment(fragmentEventsFinished);

		}

	    #endregion
    }
}
