/*
 * Participants step for adding invitees one at a time or from address books. A typed name and
 * email are validated in order, and the first failure is thrown as a ZenririaException and shown
 * in a dialog; valid entries go through EventDetail.AddParticipant, whose false result is reported
 * as a duplicate. Success shows a toast, refreshes the title count and clears the form for the
 * next entry. The three address-book rows each open a contact-list step of a different
 * ContactListType with the same Account and EventDetail, and Next, labelled Send, simply removes
 * this fragment.
 */
namespace Zenriria
{
    using System;
    using System.Linq;

    using Android.OS;
    using Android.Text;
    using Android.Util;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using global::Zenriria.Activities.Event.SMARTSTART;
    using global::Zenriria.AL;
    using global::Zenriria.bl;
    using global::Zenriria.Core;
    using global::Zenriria.Model;

    public class EventEditStepParticipantsNew : EventEditStepBase
    {
        protected EditText NameEditText { get; set; }

        protected EditText EmailAddressEditText { get; set; }

        protected ImageButton AddButton { get; set; }

        public EventEditStepParticipantsNew()
        {
            this.ShowNext = true;
            this.ShowCancel = false;
            NextButtonResourceId = Resource.String.Send;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_event_edit_add_participant, container, false);

            PrepareCreateNewContactViews(view);

            PrepareAddressBookViews(view);

            return view;
        }

        private void PrepareCreateNewContactViews(View view)
        {
            NameEditText = view.FindViewById<EditText>(Resource.Id.ParticipantNameEditText);

            EmailAddressEditText = view.FindViewById<EditText>(Resource.Id.ParticipantEmailEditText);

            AddButton = view.FindViewById<ImageButton>(Resource.Id.ParticipantAddToList);
            AddButton.Click += AddButton_Click;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run as empty name, then empty email, then invalid email; each throws to
                // the catch below, so only the first problem is reported.
                if (string.IsNullOrEmpty(this.NameEditText.Text))
                {
                    throw new ZenririaException { Code = Zenriria.Core.Enumeration.ZenririaExceptionCode.ParticipantEmptyName };
                }

                if (string.IsNullOrEmpty(this.EmailAddressEditText.Text))
                {
                    throw new ZenririaException { Code = Zenriria.Core.Enumeration.ZenririaExceptionCode.ParticipantEmptyEmailaddress };
                }

                if (!this.EmailAddressEditText.Text.ValidateEmail())
                {
                    throw new ZenririaException { Code = Zenriria.Core.Enumeration.ZenririaExceptionCode.ParticipantNotValidEmailaddress };
                }

                // A false result from AddParticipant is treated as the participant already being
                // in the list.
                if (EventDetail.AddParticipant(new Participant() { Name = this.NameEditText.Text, Emailaddress = this.EmailAddressEditText.Text }))
                {
                    var confirmation = Toast.MakeText(Activity, Resource.String.ParticipantAdded, ToastLength.Short);
                    // Converts 250 dp to pixels for the toast's offset from the top, e.g. 750 px
                    // at density 3, with the toast centred horizontally.
                    var height = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 250, this.Resources.DisplayMetrics);
                    confirmation.SetGravity(GravityFlags.Top | GravityFlags.CenterHorizontal, 0, height);
                    confirmation.Show();

                    // Refreshes the title so the count from GetTitle includes the participant just
                    // added.
                    this.RefreshTitle();

                    this.NameEditText.Text = string.Empty;
                    this.EmailAddressEditText.Text = string.Empty;

                    // Clearing both fields and focusing the name box readies the form for the next
                    // participant.
                    this.NameEditText.RequestFocus();
                }
                else
                {
                    new MessageBoxHelper(Activity).ExceptionDialog(new ZenririaException()
                    {
                        Code = Zenriria.Core.Enumeration.ZenririaExceptionCode.ParticipantAlreadyInList
                    });
                }
            }
            catch (ZenririaException ex)
            {
                new MessageBoxHelper(Activity).ExceptionDialog(ex);
            }
        }

        private void PrepareAddressBookViews(View view)
        {
            view.FindViewById<RelativeLayout>(Resource.Id.ParticipantsLocalContactsAddressBook).Click += this.LocalContactsAddressBook_Click;
            view.FindViewById<RelativeLayout>(Resource.Id.ParticipantsZenririaContactsAddressbook).Click += this.ZenririaAddressBook_Click;
            view.FindViewById<RelativeLayout>(Resource.Id.ParticipantsZenririaGroupsAddressBook).Click += this.ZenririaGroupsAddressBook_Click;

            // Only two of the three row labels are set here; the groups row keeps the text from
            // its layout.
            view.FindViewById<TextView>(Resource.Id.AddedParticipantsTextView).Text = LanguageHelper.GetTranslation(this.Activity, Resource.String.ParticipantsReceivingInvitePoll).ToUpper();
            view.FindViewById<TextView>(Resource.Id.ParticipantsLocalContactsTextView).Text = LanguageHelper.GetTranslation(this.Activity, Resource.String.ParticipantsAddressbook);
            view.FindViewById<TextView>(Resource.Id.ParticipantsZenririaTextView).Text = LanguageHelper.GetTranslation(this.Activity, Resource.String.ParticipantsZenririaAddressbook);
        }

        private void ZenririaGroupsAddressBook_Click(object sender, EventArgs e)
        {
            this.LoadContactsList(ContactListType.ZenririaGroups);
        }

        private void ZenririaAddressBook_Click(object sender, EventArgs e)
        {
            this.LoadContactsList(ContactListType.ZenririaContacts);
        }

        private void LocalContactsAddressBook_Click(object sender, EventArgs e)
        {
            this.LoadContactsList(ContactListType.LocalContacts);
        }

        private void LoadContactsList(ContactListType contactListType)
        {
            // The contact-list step receives this step's Account and the same EventDetail
            // instance, so it works on the same participant data.
            var fragment = new EventEditStepContactList(contactListType);
            fragment.Account = Account;
            fragment.EventDetail = this.EventDetail;

            this.LoadFragment(fragment);
        }

        public override void NextClick()
        {
            // Next removes this fragment instead of loading a new step.
            this.RemoveFragment();
        }

        public override string GetTitle()
        {
            // Title is the translated Add label with the current participant count, e.g. "Add (2)"
            // for two participants.
            return string.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.Add), EventDetail.Participants.Count);
        }
    }
}
