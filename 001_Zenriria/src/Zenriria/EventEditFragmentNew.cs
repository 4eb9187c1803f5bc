/*
 * Provides the screen for creating or editing an event. It is built around one shared EventDetail
 * object, and most of its edits are written into that object. OnCreateView finds the widgets,
 * wires their handlers and fills in the participant and date rows, then Initialize fills in the
 * fields of an existing event. Some values go into EventDetail as the user changes them: organizer
 * name and email, type and category. Text fields and checkboxes are copied in by SaveAction before
 * EventBL.EditEvent sends the event. Results go to other screens through DeviceManager.Instance
 * (CurrentEventDetail, RefreshEventList, EventKeys), after which the fragment removes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

using Xamarin.ActionbarSherlockBinding.App;

using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Model;

using Zenriria.AL;

namespace Zenriria
{
    /// <summary>
    /// Fragment that edits EventDetail in place. The event list and other screens read the outcome
    /// from DeviceManager.Instance, not from this fragment.
    /// </summary>
    public class EventEditFragmentNew : SherlockFragment
    {
        #region Properties

        /// <summary>
        /// The event being created or edited. OnStart, OnCreateView and the menus read its Status,
        /// Dates and Participants without null checks, so it must be set before the fragment is
        /// shown.
        /// </summary>
        public EventDetail EventDetail { get; set; }
        public Account Account { get; set; }
        /// <summary>
        /// True when the parameterless constructor is used and false when the event and account are
        /// passed in.
        /// </summary>
        public bool IsStartUp { get; set; }
        public bool IsEditingEvent { get; set; }

        private View ParentView { get; set; }
        private TextView DatesHeaderTextView { get; set; }
        private TextView ParticipantsHeaderTextView { get; set; }
        /// <summary>
        /// Name and email labels of the participant row whose IsOrganizer is set. They stay null
        /// when no such row was built, which is why the organizer handlers check for null before
        /// writing to them.
        /// </summary>
        private TextView OrganizerParticipantNameTextView { get; set; }
        private TextView OrganizerParticipantEmailAddressTextView { get; set; }

        private EditText TitleEditText { get; set; }
        private EditText LocationEditText { get; set; }
        private EditText DescriptionEditText { get; set; }
        private EditText OrganizerNameEditText { get; set; }
        private ImageView CategoryImageView { get; set; }

        private Spinner TypeSpinner { get; set; }
        private ArrayAdapter<String> TypeAdapter { get; set; }

        private Spinner EmailAddressSpinner { get; set; }
        private ArrayAdapter<String> EmailAddressAdapter { get; set; }
        /// <summary>
        /// Backing list of the email spinner: the main address first, then every other account
        /// address that differs from it. A spinner position is an index into this list.
        /// </summary>
        private List<string> ListEmailAddress { get; set; }

        private RelativeLayout SubscriptionViewRelativeLayout { get; set; }
        private EditText MaxPerDateEditText { get; set; }
        private EditText MaxPerParticipantEditText { get; set; }

        private RelativeLayout RelativeLayoutContinuousAvailability { get; set; }
        private CheckBox SendNotificationsCheckBox { get; set; }
        private CheckBox OpenRegistrationCheckBox { get; set; }
        private CheckBox HideParticipantsCheckBox { get; set; }
        private CheckBox ContinuousAvailabilityCheckBox { get; set; }

        private LinearLayout ParticipantsContent { get; set; }
        private LinearLayout DatesContent { get; set; }

        /// <summary>
        /// Title as loaded for an existing event. SaveAction compares against it to decide whether
        /// the event list must refresh. For a new event it stays null, so any saved title counts as
        /// changed.
        /// </summary>
        private string OriginalTitle { get; set; }

        private IpInformation IpInformation { get; set; }
        /// <summary>
        /// Makes sure the location lookup in OnStart is queued only once per instance. With
        /// RetainInstance set, this holds across activity recreation too.
        /// </summary>
        private bool HasIpInformationRequested { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves EventDetail and Account unset; both must be assigned through their properties
        /// before the view is created.
        /// </summary>
        public EventEditFragmentNew()
        {
            IsStartUp = true;
        }

        /// <summary>
        /// Used when the caller already has the event and the account whose addresses fill the
        /// organizer email spinner.
        /// </summary>
        public EventEditFragmentNew(EventDetail eventDetail, Account account)
        {
            EventDetail = eventDetail;
            Account = account;

            IsStartUp = false;
        }

        #endregion

        #region Fragment Events

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Retaining the instance keeps EventDetail, Account and the flags across activity
            // recreation. HasOptionsMenu makes the host call OnCreateOptionsMenu for this
            // fragment.
            RetainInstance = true;
            HasOptionsMenu = true;
        }

        public override void OnStart()
        {
            base.OnStart();

            if (!this.HasIpInformationRequested)
            {
                HasIpInformationRequested = true;

                // The lookup runs on a thread pool thread and is not awaited, so IpInformation
                // stays null until it completes and is assigned from that background thread.
                ThreadPool.QueueUserWorkItem(async (state) =>
                {
                    this.IpInformation = await Zenriria.AL.DrarofenRegistrationHelper.UpdateLocation(this.Activity);
                });
            }

            // Only NEW counts as creation for screen tracking; every other status, including
            // CONCEPT, is tracked as an edit.
            if (this.EventDetail.Status == Core.Constants.EventStatus.NEW)
            {
                AnalyticsHelper.TrackScreen(this.SherlockActivity, "Create event");
            }
            else
            {
                AnalyticsHelper.TrackScreen(this.SherlockActivity, "Edit event");
            }

            // Tabs are hidden only when the host is a LoggedInActivity; other hosts return
            // quietly.
            var activity = this.Activity as LoggedInActivity;
            if (activity == null) return;
            activity.HideTabs();
        }

        #endregion

        #region Context Menu

        /// <summary>
        /// Target of the open context menu. The long-click handlers in OnCreateView set either the
        /// date pair or the participant pair and clear the other pair, so the menu methods can tell
        /// which list to act on.
        /// </summary>
        public EventDate ContextMenuEventDate { get; set; }
        public Participant ContextMenuEventParticipant { get; set; }

        public View ContextMenuEventDateView { get; set; }
        public View ContextMenuEventParticipantView { get; set; }

        /// <summary>
        /// Occurs when the user performs a long click on itemview
        /// </summary>
        /// <param name="menu">Context menu.</param>
        /// <param name="v">The view.</param>
        /// <param name="menuInfo">Info.</param>
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            // The header names the date period when a date was long-clicked, otherwise the
            // participant's name and email. Delete and Cancel items are added in both cases.
            base.OnCreateContextMenu(menu, v, menuInfo);

            if (ContextMenuEventDate != null)
            {
                menu.SetHeaderTitle(String.Format("{0}: {1}", LanguageHelper.GetTranslation(this.Activity, Resource.String.event_option_period), DateHelper.ParseDate(ContextMenuEventDate.StartDateTime, ContextMenuEventDate.EndDateTime, ContextMenuEventDate.StartDay, ContextMenuEventDate.EndDay)));
            }
            else if (ContextMenuEventParticipant != null)
            {
                menu.SetHeaderTitle(String.Format("{0}: {1} ({2})", LanguageHelper.GetTranslation(this.Activity, Resource.String.participant_title), ContextMenuEventParticipant.Name, ContextMenuEventParticipant.Emailaddress));
            }

            ContextMenuItemHelper.CreateDelete(menu);
            ContextMenuItemHelper.CreateCancel(menu);
        }

        public override bool OnContextItemSelected(IMenuItem item)
        {
            // Delete takes the target out of both the model list and the layout, clears the target
            // and rewrites the header count. For example, deleting one of 3 dates leaves the
            // header reading the translated date title followed by "(2)".
            if (item.ItemId == ContextMenuItemHelper.DeleteActionKey)
            {
                if (ContextMenuEventDate != null)
                {
                    this.EventDetail.Dates.Remove(ContextMenuEventDate);
                    ContextMenuEventDate = null;
                    this.DatesContent.RemoveView(ContextMenuEventDateView);
                    ContextMenuEventDateView = null;
                    this.DatesHeaderTextView.Text = String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.event_date_title), EventDetail.Dates.Count);
                }
                else if (ContextMenuEventParticipant != null)
                {
                    this.EventDetail.Participants.Remove(ContextMenuEventParticipant);
                    ContextMenuEventParticipant = null;
                    this.ParticipantsContent.RemoveView(ContextMenuEventParticipantView);
                    ContextMenuEventParticipantView = null;
                    this.ParticipantsHeaderTextView.Text = String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.participants_title), EventDetail.Participants.Count);
                }
            }

            // Cancel and any other item fall through to the base handling without changing the
            // model.
            return base.OnContextItemSelected(item);
        }

        #endregion

        #region Options Menu

        public override void OnCreateOptionsMenu(Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // The save item is told whether the status is NEW, CONCEPT or PARTICIPANT. The same
            // three statuses also get a save-as-concept item, and only CONCEPT and PARTICIPANT get
            // the remove item.
            MenuItemHelper.SaveEvent(menu, this.IsNewOrConceptEvent);

            if (this.IsNewOrConceptEvent)
            {
                MenuItemHelper.SaveEventAsConcept(menu, true);
            }

            if (this.IsConceptEvent)
            {
                MenuItemHelper.CreateRemoveConcept(menu);
            }
        }

        /// <summary>
        /// Guards against double saves. It is set before SaveAction starts and cleared after
        /// SaveAction's awaited work ends, so taps during a save are swallowed.
        /// </summary>
        private bool isProcessingSave { get; set; }

        public override bool OnOptionsItemSelected(Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
        {
            // The keyboard is hidden for every menu item, even those this method does not handle.
            this.HideKeyboard();

            if (item.ItemId == MenuItemHelper.SaveActionKey)
            {
                // A second tap while a save is running returns true without doing anything.
                if (this.isProcessingSave) return true;
                this.isProcessingSave = true;

                SaveAction(false);
            }
            else if (item.ItemId == MenuItemHelper.SaveAsConceptActionKey)
            {
                if (this.isProcessingSave) return true;
                this.isProcessingSave = true;

                SaveAction(true);
            }
            else if (item.ItemId == MenuItemHelper.RemoveActionKey)
            {
                RemoveAction();
            }

            return true;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Shows a yes/no dialog and only deletes inside its positive handler. The event deleted is
        /// DeviceManager.Instance.CurrentEventDetail, not the EventDetail property.
        /// </summary>
        public async void RemoveAction()
        {
            this.HideKeyboard();

            var messageBoxHelper = new MessageBoxHelper(this.Activity);

            string title = LanguageHelper.GetTranslation(this.Activity, Resource.String.event_remove_title);
            string message = LanguageHelper.GetTranslation(this.Activity, Resource.String.event_remove_warning);
            string positiveButtonText = LanguageHelper.GetTranslation(this.Activity, Resource.String.yes);
            string negativeButtonText = LanguageHelper.GetTranslation(this.Activity, Resource.String.no);

            // The helper takes the negative button text before the positive one.
            var fragment = messageBoxHelper.GetConfirmationMessageBox(title, message, negativeButtonText, positiveButtonText, "");
            var transaction = this.Activity.SupportFragmentManager.BeginTransaction();
            fragment.Show(transaction, "dialog_fragment");

            fragment.PositiveEventHandler += async (sender, e) =>
            {
                EventBL eventBL = new EventBL();
                try
                {
                    // On a ZenririaException the dialog shows the error and the fragment stays
                    // open. On success the list is flagged for refresh and the fragment closes.
                    await eventBL.DeleteEvent(DeviceManager.Instance.CurrentEventDetail);
                    ToastHelper.ShowEventRemoved((Context)this.SherlockActivity, DeviceManager.Instance.CurrentEventDetail);
                    DeviceManager.Instance.RefreshEventList = true;

                    SherlockListFragmentExtensions.RemoveFragment(this);
                }
                catch (ZenririaException ex)
                {
                    new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
                }
            };
        }

        /// <summary>
        /// Copies the form into EventDetail, sends it through EventBL.EditEvent and stores the
        /// result as CurrentEventDetail. It then records the action, sets the refresh flags, shows
        /// a toast and closes the fragment. If a ZenririaException occurs, focus moves to the
        /// offending field, the error dialog is shown and the fragment stays open.
        /// </summary>
        public async void SaveAction(bool saveAsConcept)
        {
            this.HideKeyboard();

            try
            {
                EventBL eventBL = new EventBL();
                var eventDates = EventDetail.Dates;

                // The organizer name and email are copied only for new events, because Initialize
                // disables the email spinner for existing ones. SelectedItemPosition indexes
                // ListEmailAddress, which backs the spinner's adapter.
                if (EventDetail.Status == EventStatus.NEW)
                {
                    EventDetail.Organizer.Name = this.OrganizerNameEditText.Text;
                    EventDetail.Organizer.Emailaddress = ListEmailAddress.ElementAt(EmailAddressSpinner.SelectedItemPosition);
                }

                EventDetail.Title = this.TitleEditText.Text;
                EventDetail.Description = this.DescriptionEditText.Text;

                // If a location exists, its first entry is overwritten, even with empty text.
                // Otherwise a location list is created only when the field has text, so an empty
                // field leaves Locations as it was.
                if (EventDetail.Locations != null && EventDetail.Locations.Count > 0)
                {
                    EventDetail.Locations.ElementAt(0).Name = LocationEditText.Text;
                }
                else
                {
                    if (!String.IsNullOrEmpty(LocationEditText.Text))
                    {
                        EventDetail.Locations = new List<EventLocation>();
                        EventDetail.Locations.Add(new EventLocation() { Name = LocationEditText.Text });
                    }
                }

                EventDetail.OptionSendNotifications = SendNotificationsCheckBox.Checked;
                EventDetail.OptionHideParticipants = HideParticipantsCheckBox.Checked;
                EventDetail.OptionAlwaysAllowResponses = ContinuousAvailabilityCheckBox.Checked;
                EventDetail.OptionUseOpenRegistration = OpenRegistrationCheckBox.Checked;

                // The limits are read only for ROOMPOLL. Text that TryParse rejects (empty,
                // non-numeric or out of Int32 range) stores null; for example, "5" stores 5 and ""
                // stores null. Other event types keep whatever limits they already had.
                if (EventDetail.Type == EventTypes.ROOMPOLL)
                {
                    Int32 maxPerDate = 0;
                    Int32 maxPerParticipant = 0;

                    if (int.TryParse(MaxPerDateEditText.Text, out maxPerDate))
                    {
                        EventDetail.MaxPerDate = maxPerDate;
                    }
                    else
                    {
                        EventDetail.MaxPerDate = null;
                    }

                    if (int.TryParse(MaxPerParticipantEditText.Text, out maxPerParticipant))
                    {
                        EventDetail.MaxPerParticipant = maxPerParticipant;
                    }
                    else
                    {
                        EventDetail.MaxPerParticipant = null;
                    }
                }

                // The analytics label is Save as concept for concept saves, Save and send for new
                // events and Update for everything else.
                if (saveAsConcept)
                {
                    AnalyticsHelper.TrackEvent((SherlockFragmentActivity)this.Activity, "Event", "Save as concept", "");
                }
                else if (EventDetail.Status == EventStatus.NEW)
                {
                    AnalyticsHelper.TrackEvent((SherlockFragmentActivity)this.Activity, "Event", "Save and send", "");
                }
                else
                {
                    AnalyticsHelper.TrackEvent((SherlockFragmentActivity)this.Activity, "Event", "Update", "");
                }

                // The event returned by EditEvent becomes the shared current event. The checks
                // below compare the local EventDetail's Status with the Status of that returned
                // object.
                DeviceManager.Instance.CurrentEventDetail = await eventBL.EditEvent(EventDetail, saveAsConcept);

                // register event
                string actionType = "";
                // Any type other than these three leaves actionType as an empty string.
                switch (EventDetail.Type)
                {
                    case EventTypes.SIMPLEPOLL:
                        actionType = "event_commit_single";
                        break;
                    case EventTypes.ROSTERPOLL:
                        actionType = "event_commit_roster";
                        break;
                    case EventTypes.ROOMPOLL:
                        actionType = "event_commit_register";
                        break;
                }

                // Queued without being awaited, so a failure in the registration call cannot reach
                // the catch block below.
                ThreadPool.QueueUserWorkItem(o => Zenriria.AL.DrarofenRegistrationHelper.RegisterAction(this.Activity, actionType));
                // end of register event

                if (this.EventDetail.Status == EventStatus.NEW)
                {
                    DeviceManager.Instance.RefreshEventList = true;
                }

                if (this.OriginalTitle != EventDetail.Title)
                {
                    DeviceManager.Instance.RefreshEventList = true;
                }

                // When a draft-like event comes back with ORGANIZER status, its organizer key is
                // stored as the current EventKeys.
                if (this.EventDetail.Status == EventStatus.NEW ||
                    this.EventDetail.Status == EventStatus.CONCEPT ||
                    this.EventDetail.Status == EventStatus.PARTICIPANT)
                {
                    if (DeviceManager.Instance.CurrentEventDetail.Status == EventStatus.ORGANIZER)
                    {
                        DeviceManager.Instance.EventKeys = new EventKeys()
                        {
                            OrganizerKey = DeviceManager.Instance.CurrentEventDetail.Organizer.OrganizerKey
                        };
                    }
                }

                // Concept saves show the saved toast, and a new event sent directly shows the
                // invitations toast. Every other case shows the updated toast, including a CONCEPT
                // or PARTICIPANT event saved without the concept option.
                if ((this.EventDetail.Status == EventStatus.NEW ||
                     this.EventDetail.Status == EventStatus.PARTICIPANT ||
                     this.EventDetail.Status == EventStatus.CONCEPT) && saveAsConcept)
                {
                    ToastHelper.EventSaved(this.Activity);
                }
                else if (this.EventDetail.Status == EventStatus.NEW && !saveAsConcept)
                {
                    ToastHelper.EventInvitationsSend(this.Activity);
                }
                else
                {
                    ToastHelper.EventUpdated(this.Activity);
                }

                // Closing happens only after a successful save; the catch path leaves the form
                // open for correction.
                SherlockListFragmentExtensions.RemoveFragment(this);
            }
            catch (ZenririaException ex)
            {
                // Each error code moves focus to the field to correct before the dialog is shown.
                if (ex.Code == Core.Enumeration.ZenririaExceptionCode.TITLE_MISSING)
                {
                    TitleEditText.RequestFocus();
                }
                if (ex.Code == Core.Enumeration.ZenririaExceptionCode.ORGANIZER_NAME_NOT_FILLED_IN)
                {
                    OrganizerNameEditText.RequestFocus();
                }
                if (ex.Code == Core.Enumeration.ZenririaExceptionCode.NO_DATE_SUGGESTIONS)
                {
                    DatesContent.RequestFocus();
                }
                if (ex.Code == Core.Enumeration.ZenririaExceptionCode.NO_PARTICIPANTS)
                {
                    ParticipantsContent.RequestFocus();
                }
                new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
            }

            // Reached after success or after a caught ZenririaException, which lets the next save
            // tap through.
            this.isProcessingSave = false;
        }

        #endregion

        #region Create

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Most widgets are looked up inside the title/date row. The date header and the
            // participant section come from the root layout.
            View layoutView = inflater.Inflate(Resource.Layout.EventEditLayout, container, false);

            View TitleDateRow = layoutView.FindViewById<View>(Resource.Id.event_newevent_row_title_date);

            //headers
            var h1 = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_newevent_row);
            var h2 = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_location_row);
            var h3 = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_description_row);
            var h4 = layoutView.FindViewById<LinearLayout>(Resource.Id.event_dates_header);
            var h5 = layoutView.FindViewById<LinearLayout>(Resource.Id.event_participants_content);

            // Every header row reuses the same label id, so each label must be looked up under its
            // own row.
            var txt1 = h1.FindViewById<TextView>(Resource.Id.event_edit_label);
            var txt2 = h2.FindViewById<TextView>(Resource.Id.event_edit_label);
            var txt3 = h3.FindViewById<TextView>(Resource.Id.event_edit_label);

            this.DatesHeaderTextView = h4.FindViewById<TextView>(Resource.Id.event_edit_label);
            this.ParticipantsHeaderTextView = h5.FindViewById<TextView>(Resource.Id.event_edit_label);

            txt1.SetText(Resource.String.event_title_date);
            txt2.SetText(Resource.String.event_option_details);
            txt3.Text = "";

            // The headers show the number of dates and participants. The delete path in
            // OnContextItemSelected rewrites the same format.
            DatesHeaderTextView.Text = String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.event_date_title), EventDetail.Dates.Count);
            ParticipantsHeaderTextView.Text = String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.participants_title), EventDetail.Participants.Count);

            //general
            this.TitleEditText = TitleDateRow.FindViewById<EditText>(Resource.Id.event_newevent_title);
            this.TitleEditText.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {

            };
            this.CategoryImageView = TitleDateRow.FindViewById<ImageView>(Resource.Id.event_newevent_category);
            // The category fragment gets the same EventDetail object, so a chosen category is
            // written straight into the event being edited.
            this.CategoryImageView.Click += async (object sender, EventArgs e) =>
            {
                this.HideKeyboard();
                this.SherlockActivity.LoadFragment(new EventEditCategories() { EventDetail = EventDetail });
            };
            Bitmap categoryBitmap = CategoryHelper.Instance.GetCategoryImage(EventDetail.Category);

            this.CategoryImageView.SetImageBitmap(categoryBitmap);

            this.LocationEditText = TitleDateRow.FindViewById<EditText>(Resource.Id.event_edit_location);
            this.DescriptionEditText = TitleDateRow.FindViewById<EditText>(Resource.Id.event_edit_description);
            this.OrganizerNameEditText = TitleDateRow.FindViewById<EditText>(Resource.Id.event_edit_organizer_name);

            // On focus loss, the name is copied into the organizer participant only when exactly
            // one participant has IsOrganizer. With zero or several, the participants are left
            // alone.
            this.OrganizerNameEditText.FocusChange += async (object sender, View.FocusChangeEventArgs e) =>
            {
                if (!e.HasFocus)
                {
                    if (this.EventDetail.Participants.Count(item => item.IsOrganizer) == 1)
                    {
                        this.EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer).Name = this.OrganizerNameEditText.Text;
                    }
                }
            };

            // Every text change updates the single organizer participant and its row label, if
            // present, and always updates Organizer.Name. Setting Text in Initialize raises this
            // event as well.
            this.OrganizerNameEditText.AfterTextChanged += async (object sender, Android.Text.AfterTextChangedEventArgs e) =>
            {
                if (this.EventDetail.Participants.Count(item => item.IsOrganizer) == 1)
                {
                    var participant = this.EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer);
                    participant.Name = this.OrganizerNameEditText.Text;

                    if (this.OrganizerParticipantNameTextView != null)
                    {
                        this.OrganizerParticipantNameTextView.Text = participant.Name;
                    }
                }

                this.EventDetail.Organizer.Name = this.OrganizerNameEditText.Text;
            };

            // additional

            // maxDate/Participant
            this.SubscriptionViewRelativeLayout = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_edit_subscription_view);
            this.MaxPerDateEditText = TitleDateRow.FindViewById<EditText>(Resource.Id.event_edit_max_date);
            this.MaxPerParticipantEditText = TitleDateRow.FindViewById<EditText>(Resource.Id.event_edit_max_participant);
            // Null limits leave the boxes empty, which SaveAction turns back into null.
            if (EventDetail.MaxPerDate != null)
            {
                this.MaxPerDateEditText.Text = Convert.ToString(EventDetail.MaxPerDate.Value);
            }
            if (EventDetail.MaxPerParticipant != null)
            {
                this.MaxPerParticipantEditText.Text = Convert.ToString(EventDetail.MaxPerParticipant.Value);
            }

            // email

            this.EmailAddressSpinner = TitleDateRow.FindViewById<Spinner>(Resource.Id.event_edit_organizer_emailadress);
            // The main address is added first and skipped later. For example, main a with account
            // addresses [a, b] gives [a, b].
            this.ListEmailAddress = new List<String>();
            ListEmailAddress.Add(this.Account.MainEmailAddress);
            foreach (AccountEmailAddress ea in this.Account.EmailAddresses)
            {
                if (ea.EmailAddress != this.Account.MainEmailAddress) ListEmailAddress.Add(ea.EmailAddress);
            }
            this.EmailAddressAdapter = new ArrayAdapter<String>(this.Activity, Resource.Layout.SingleTextView, ListEmailAddress);
            this.EmailAddressAdapter.SetDropDownViewResource(Resource.Layout.SingleTextView);
            this.EmailAddressSpinner.Adapter = this.EmailAddressAdapter;

            // A selection is written to the organizer participant (same single-organizer rule),
            // its row label and Organizer.Emailaddress.
            this.EmailAddressSpinner.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs e) =>
            {
                this.HideKeyboard();
                string selectedEmailAddress = ListEmailAddress.ElementAt(e.Position);

                if (this.EventDetail.Participants.Count(item => item.IsOrganizer) == 1)
                {
                    this.EventDetail.Participants.FirstOrDefault(item => item.IsOrganizer).Emailaddress = selectedEmailAddress;

                    if (this.OrganizerParticipantEmailAddressTextView != null)
                    {
                        this.OrganizerParticipantEmailAddressTextView.Text = selectedEmailAddress;
                    }
                }

                this.EventDetail.Organizer.Emailaddress = selectedEmailAddress;
            };

            // type
            this.TypeSpinner = TitleDateRow.FindViewById<Spinner>(Resource.Id.event_edit_type);
            // The order here must match the switch positions below and the SetSelection indexes in
            // Initialize: 0 SIMPLEPOLL, 1 ROSTERPOLL, 2 ROOMPOLL.
            var spinnerItems = new List<String>();
            spinnerItems.Add(EventHelper.GetEventTypeTranslation(this.Activity, Core.Constants.EventTypes.SIMPLEPOLL));
            spinnerItems.Add(EventHelper.GetEventTypeTranslation(this.Activity, Core.Constants.EventTypes.ROSTERPOLL));
            spinnerItems.Add(EventHelper.GetEventTypeTranslation(this.Activity, Core.Constants.EventTypes.ROOMPOLL));

            this.TypeSpinner.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs e) =>
            {
                this.HideKeyboard();

                // Choosing a type writes it into EventDetail at once. Only ROOMPOLL shows the
                // per-date and per-participant limit fields.
                switch (e.Position)
                {
                    case 0:
                        EventDetail.Type = Core.Constants.EventTypes.SIMPLEPOLL;
                        this.SubscriptionViewRelativeLayout.Visibility = ViewStates.Gone;
                        break;
                    case 1:
                        EventDetail.Type = Core.Constants.EventTypes.ROSTERPOLL;
                        this.SubscriptionViewRelativeLayout.Visibility = ViewStates.Gone;
                        break;
                    case 2:
                        EventDetail.Type = Core.Constants.EventTypes.ROOMPOLL;
                        this.SubscriptionViewRelativeLayout.Visibility = ViewStates.Visible;
                        break;
                }

                this.TypeSpinner.RequestFocus();
            };

            var spinnerAdapter = new ArrayAdapter<String>(this.Activity, Resource.Layout.SingleTextView, spinnerItems);
            spinnerAdapter.SetDropDownViewResource(Resource.Layout.SingleTextView);
            this.TypeSpinner.Adapter = spinnerAdapter;

            this.RelativeLayoutContinuousAvailability = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_edit_options_continuous_availability);

            // Each option row toggles its checkbox when tapped, so the whole row acts as the touch
            // target. The checked states are read only in SaveAction.
            this.SendNotificationsCheckBox = TitleDateRow.FindViewById<CheckBox>(Resource.Id.event_edit_options_send_reminders_cb);
            this.SendNotificationsCheckBox.Checked = EventDetail.OptionSendNotifications;

            var sendNotificationRow = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_edit_options_send_reminders);
            sendNotificationRow.Click += (object sender, EventArgs e) =>
            {
                this.SendNotificationsCheckBox.Checked = !this.SendNotificationsCheckBox.Checked;
            };

            this.HideParticipantsCheckBox = TitleDateRow.FindViewById<CheckBox>(Resource.Id.event_edit_options_hide_participants_cb);
            this.HideParticipantsCheckBox.Checked = EventDetail.OptionHideParticipants;

            var hideParticipantsRow = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_edit_options_hide_participants);
            hideParticipantsRow.Click += (object sender, EventArgs e) =>
            {
                this.HideParticipantsCheckBox.Checked = !this.HideParticipantsCheckBox.Checked;
            };

            this.OpenRegistrationCheckBox = TitleDateRow.FindViewById<CheckBox>(Resource.Id.event_edit_options_open_registration_cb);
            this.OpenRegistrationCheckBox.Checked = EventDetail.OptionUseOpenRegistration;

            var openRegistrationRow = TitleDateRow.FindViewById<RelativeLayout>(Resource.Id.event_edit_options_open_registration);
            openRegistrationRow.Click += (object sender, EventArgs e) =>
            {
                this.OpenRegistrationCheckBox.Checked = !this.OpenRegistrationCheckBox.Checked;
            };

            this.ContinuousAvailabilityCheckBox = TitleDateRow.FindViewById<CheckBox>(Resource.Id.event_edit_options_continuous_availability_cb);
            this.ContinuousAvailabilityCheckBox.Checked = EventDetail.OptionAlwaysAllowResponses;

            this.RelativeLayoutContinuousAvailability.Click += (object sender, EventArgs e) =>
            {
                this.ContinuousAvailabilityCheckBox.Checked = !this.ContinuousAvailabilityCheckBox.Checked;
            };

            // The participant list starts with an add-participant row, followed by one row per
            // participant.
            this.ParticipantsContent = layoutView.FindViewById<LinearLayout>(Resource.Id.event_edit_participant_layout);
            var newParticipantView = ListViewItemHelper.CreateEditListItem(this.Activity, container, Resource.String.add_participant);
            newParticipantView.SetBackgroundResource(Resource.Drawable.conversation_item_background);
            newParticipantView.Click += (object sender, EventArgs e) =>
            {
                this.HideKeyboard();
                // The contact fragment gets the same EventDetail, so added participants land in
                // this event.
                this.LoadFragment(new EventEditAddContact { EventDetail = EventDetail }, FragmentHelper.EventFragmentTag);
            };
            this.ParticipantsContent.AddView(newParticipantView);

            foreach (var participant in EventDetail.Participants)
            {
                View participantView = ListViewItemHelper.CreateParticipantRow(this.Activity, container, participant, true, true);

                // If several participants are organizers, the labels of the last one built are
                // kept.
                if (participant.IsOrganizer)
                {
                    this.OrganizerParticipantEmailAddressTextView = participantView.FindViewById<TextView>(Resource.Id.event_participant_row_emailaddress);
                    this.OrganizerParticipantNameTextView = participantView.FindViewById<TextView>(Resource.Id.event_participant_row_name);
                }

                participantView.SetBackgroundResource(Resource.Drawable.conversation_item_background);

                // The long click makes this participant the menu target and clears any date target
                // before the menu opens.
                participantView.LongClick += (object sender, View.LongClickEventArgs e) =>
                {
                    this.HideKeyboard();
                    this.ContextMenuEventDate = null;
                    this.ContextMenuEventDateView = null;
                    this.ContextMenuEventParticipant = participant;
                    this.ContextMenuEventParticipantView = participantView;
                    participantView.ShowContextMenu();
                };

                this.ParticipantsContent.AddView(participantView);
                // Participant rows get a context menu whatever the status; date rows only get one
                // when the event is not CLOSED.
                RegisterForContextMenu(participantView);
            }

            this.DatesContent = layoutView.FindViewById<LinearLayout>(Resource.Id.event_dates_content);
            View newEventView = ListViewItemHelper.CreateEditListItem(this.Activity, container, Resource.String.add_date);
            newEventView.SetBackgroundResource(Resource.Drawable.conversation_item_background);
            newEventView.Click += (object sender, EventArgs e) =>
            {
                this.HideKeyboard();
                this.LoadFragment(new EventEditAddDateFragment() { EventDetail = EventDetail }, FragmentHelper.EventFragmentTag);
            };

            // A CLOSED event gets no add-date row, and its date rows can be neither long-clicked
            // nor deleted.
            if (EventDetail.Status != EventStatus.CLOSED)
            {
                this.DatesContent.AddView(newEventView);
            }

            foreach (var date in EventDetail.Dates)
            {
                View dateView = ListViewItemHelper.CreateDateRow(this.Activity, container, date, true);
                if (EventDetail.Status != EventStatus.CLOSED)
                {
                    dateView.SetBackgroundResource(Resource.Drawable.conversation_item_background);
                    dateView.LongClick += (object sender, View.LongClickEventArgs e) =>
                    {
                        this.HideKeyboard();
                        this.ContextMenuEventDate = date;
                        this.ContextMenuEventDateView = dateView;
                        this.ContextMenuEventParticipant = null;
                        this.ContextMenuEventParticipantView = null;
                        dateView.ShowContextMenu();
                    };
                    RegisterForContextMenu(dateView);
                }

                this.DatesContent.AddView(dateView);
            }

            // Runs last because it writes into the widgets found above and relies on the spinner
            // adapters already being attached.
            Initialize();

            return layoutView;
        }

        #endregion

        #region Detail Methods

        public bool IsNewEvent
        {
            get { return this.EventDetail.Status == EventStatus.NEW; }
        }

        public bool IsConceptEvent
        {
            // PARTICIPANT is treated the same as CONCEPT here and in IsNewOrConceptEvent.
            get { return this.EventDetail.Status == EventStatus.CONCEPT ||
                    this.EventDetail.Status == EventStatus.PARTICIPANT; }
        }

        public bool IsNewOrConceptEvent
        {
            get
            {
                return this.EventDetail.Status == EventStatus.NEW ||
                       this.EventDetail.Status == EventStatus.CONCEPT ||
                       this.EventDetail.Status == EventStatus.PARTICIPANT;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // The action bar title is the create title for NEW and the edit title for every other
            // status.
            if (this.EventDetail.Status == EventStatus.NEW)
            {
                SherlockListFragmentExtensions.SetActivityTitle(this.SherlockActivity, Resource.String.create_event_activity_title, true, true);
            }
            else
            {
                SherlockListFragmentExtensions.SetActivityTitle(this.SherlockActivity, Resource.String.event_edit_title, true, true);
            }
        }

        /// <summary>Methodes the initialize.</summary>
        private void Initialize()
        {
            // A new event only gets the account name as organizer. An existing event has its
            // fields filled, the type spinner fixed to the stored type and disabled, the email
            // spinner disabled and the limits shown for ROOMPOLL.
            if (IsNewEvent)
            {
                this.OrganizerNameEditText.Text = Account.Name;
            }
            else
            {
                this.OriginalTitle = EventDetail.Title;

                this.TitleEditText.Text = EventDetail.Title;

                if (EventDetail.Locations != null && EventDetail.Locations.Count > 0)
                {
                    this.LocationEditText.Text = EventDetail.Locations.ElementAt(0).Name;
                }
                this.DescriptionEditText.Text = EventDetail.Description;

                // organizer
                this.OrganizerNameEditText.Text = EventDetail.Organizer.Name;
                // The saved organizer address is looked up in the adapter to find its spinner
                // position.
                this.EmailAddressSpinner.SetSelection(this.EmailAddressAdapter.GetPosition(EventDetail.Organizer.Emailaddress));

                // type
                if (EventDetail.Type == EventTypes.SIMPLEPOLL)
                {
                    this.TypeSpinner.SetSelection(0);
                    this.TypeSpinner.Enabled = false;
                }
                else if (EventDetail.Type == EventTypes.ROSTERPOLL)
                {
                    this.TypeSpinner.SetSelection(1);
                    this.TypeSpinner.Enabled = false;
                }
                else if (EventDetail.Type == EventTypes.ROOMPOLL)
                {
                    this.TypeSpinner.SetSelection(2);
                    this.TypeSpinner.Enabled = false;
                    this.SubscriptionViewRelativeLayout.Visibility = ViewStates.Visible;
                }
                this.EmailAddressSpinner.Enabled = false;

                // The continuous-availability row is made visible only for CLOSED events;
                // otherwise it keeps the visibility set in the layout.
                if (EventDetail.Status == EventStatus.CLOSED)
                {
                    this.RelativeLayoutContinuousAvailability.Visibility = ViewStates.Visible;
                }
            }
        }

        #endregion
    }
}
