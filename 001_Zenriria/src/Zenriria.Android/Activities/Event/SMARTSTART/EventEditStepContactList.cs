/*
 * Lists address book contacts, address book groups or device contacts, chosen by the
 * ContactListType given to the constructor, and toggles each tapped entry in or out of the event's
 * participants. OnCreateView wires up the search box and starts CreateContactsList, which fetches
 * the address book if needed, fills the full list for the type and binds an adapter. Each search
 * keystroke rebuilds the filtered list from the full list, and the click handler reads row
 * positions against that filtered list. Every add or remove refreshes the title, which shows the
 * participant count, and Next pops back to the participants fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Model;
using Java.Lang;
using Android.Provider;
using Android.Graphics;
using Zenriria.AL.Infrastructure;
using Zenriria.AL.Views;

namespace Zenriria.Activities.Event.SMARTSTART
{
    public class EventEditStepContactList : EventEditStepBase
    {
        public AddressBookBL AddressBookBL;
        public ContactListType ContactListType;
        public AddressBook AddressBook;

        public SearchView ContactsSearchView { get; set; }
        public ListView ContactsListView { get; set; }

        public List<Contact> ContactsToAdd { get; set; }

        /// <summary>
        /// Key is a contact or group name, and Value is the contact's email address, or "" for
        /// groups.
        /// </summary>
        public List<KeyValuePair<string, string>> ZenririaContactsList { get; set; }
        /// <summary>
        /// The subset currently bound to the list. Row positions in the click handler are resolved
        /// against it, so it must be replaced together with the adapter.
        /// </summary>
        public List<KeyValuePair<string, string>> SearchedZenririaContactsList { get; set; }

        public List<Contact> DeviceContactsList { get; set; }
        public List<Contact> SearchedDeviceContactsList { get; set; }

        public EventEditStepContactList(ContactListType contactListType)
        {
            ContactListType = contactListType;
            // The Next button shows only when a new event is being created.
            ShowNext = !IsEditingExistingEvent;
            ShowCancel = false;
            NextButtonResourceId = Resource.String.ok;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        	// Starting with empty lists lets a search that runs before loading finishes filter
        	// nothing instead of failing.
        	ZenririaContactsList = new List<KeyValuePair<string, string>>();
            SearchedZenririaContactsList = new List<KeyValuePair<string, string>>();
            DeviceContactsList = new List<Contact>();
            SearchedDeviceContactsList = new List<Contact>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.EventEditStepContactListFragment, container, false);

            ContactsSearchView = view.FindViewById<SearchView>(Resource.Id.ContactsSearchView);
            ContactsSearchView.QueryTextChange += ContactsSearchView_QueryTextChange;

            ContactsListView = view.FindViewById<ListView>(Resource.Id.ContactsListView);

            CreateContactsList();

            return view;
        }

        private async void CreateContactsList()
        {
            // The address book is fetched only when none has been assigned to the public field
            // beforehand.
            if (AddressBook == null)
            {
                AddressBook = await new AddressBookBL().GetAddressBook();
            }

            switch (ContactListType)
            {
                case ContactListType.ZenririaContacts:
                    LoadZenririaContacts();
                    break;
                case ContactListType.ZenririaGroups:
                    LoadZenririaGroups();
                    break;
                case ContactListType.LocalContacts:
                    LoadLocalContacts();
                    break;
            }
            // The click handler is attached only after loading, so taps made before the address
            // book arrives are not handled. When a loader finds nothing, it hides the list
            // instead.
            ContactsListView.ItemClick += ContactsListView_ItemClick;
        }

        private void LoadZenririaContacts()
        {
            if (AddressBook.Contacts == null || AddressBook.Contacts.Count == 0)
            {
                ContactsListView.Visibility = ViewStates.Gone;
                return;
            }

            // Contacts whose name and email both equal an existing participant's are left out. For
            // example, a contact with email a@x already added as a participant with the same name
            // is not listed.
            List<Contact> contacts = AddressBook.Contacts.Where(x => !EventDetail.Participants.Any(y => x.Name == y.Name && x.EmailAddress == y.Emailaddress)).ToList();

            ZenririaContactsList = new List<KeyValuePair<string, string>>();
            contacts.ForEach(x => ZenririaContactsList.Add(new KeyValuePair<string, string>(x.Name, x.EmailAddress)));

            SetZenririaContactsListAdapter();
        }

        private void LoadZenririaGroups()
        {
            if (AddressBook.Groups == null || AddressBook.Groups.Count == 0)
            {
                ContactsListView.Visibility = ViewStates.Gone;
                return;
            }

            ZenririaContactsList = new List<KeyValuePair<string, string>>();
            // Groups are not checked against participants; each group is listed under its name
            // with an empty value.
            AddressBook.Groups.ForEach(x => ZenririaContactsList.Add(new KeyValuePair<string, string>(x.Name, "")));

            SetZenririaContactsListAdapter();
        }

        private void LoadLocalContacts()
        {
            // Device contacts come from the LocalContactsHelper singleton and may be null or
            // empty.
            DeviceContactsList = LocalContactsHelper.Instance.DeviceContactsList;

            if (DeviceContactsList == null || DeviceContactsList.Count == 0)
            {
                ContactsListView.Visibility = ViewStates.Gone;
                return;
            }
            
            SetLocalContactsListAdapter();
        }

        private void ContactsSearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            if(ContactListType == ContactListType.ZenririaContacts || ContactListType == ContactListType.ZenririaGroups)
            {
                SetZenririaContactsListAdapter(e.NewText);
            }
            else if(ContactListType == ContactListType.LocalContacts)
            {
                SetLocalContactsListAdapter(e.NewText);
            }
        }

        private void SetZenririaContactsListAdapter(string search = "")
        {
            if (ZenririaContactsList == null)
            {
                return;
            }

            SearchedZenririaContactsList = new List<KeyValuePair<string, string>>();
            // Case-insensitive substring match on the name, so "an" matches "Anna". The default
            // empty search matches every entry, because every string contains "".
            SearchedZenririaContactsList = ZenririaContactsList.Where(x => x.Key.ToLower().Contains(search.ToLower())).ToList();

            EventEditStepContactListAdapter eventEditStepContactListAdapter = new EventEditStepContactListAdapter(SearchedZenririaContactsList, Activity, EventDetail, AddressBook, ContactListType);
            
            ContactsListView.Adapter = eventEditStepContactListAdapter;
        }

        private void SetLocalContactsListAdapter(string search = "")
        {
            if (DeviceContactsList == null)
            {
                return;
            }

            SearchedDeviceContactsList = new List<Contact>();
            // Device contacts must match the name search and have an email not already among the
            // participants. The matches are then sorted by name, so a contact that has just been
            // added drops out at the next keystroke.
            SearchedDeviceContactsList = DeviceContactsList.Where(x => x.Name.ToLower().Contains(search.ToLower()) && !EventDetail.Participants.Any(y => x.EmailAddress == y.Emailaddress)).ToList();
            SearchedDeviceContactsList = SearchedDeviceContactsList.OrderBy(x => x.Name).ToList();

            EventEditStepContactListAdapter eventEditStepContactListAdapter = new EventEditStepContactListAdapter(SearchedDeviceContactsList, Activity, EventDetail, AddressBook, ContactListType);
            
            ContactsListView.Adapter = eventEditStepContactListAdapter;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // A cancelled result or one without data is ignored. Otherwise it reads display_name
            // from the first row of the returned URI.
            if (resultCode != (int)Android.App.Result.Ok || data == null)
                return;

            Android.Net.Uri uri = data.Data;

            Android.Database.ICursor cursor = Activity.ContentResolver.Query(uri, null, null, null, null);
            if (cursor.MoveToFirst())
            {
                string name = cursor.GetString(cursor.GetColumnIndex("display_name"));
            }
        }

        private void ContactsListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            bool select = true;
            // SetCellCheckBox flips the row's check mark, and its new state decides whether the
            // entries are added or removed.
            if (!SetCellCheckBox(e.View))
                select = false;

            List<Contact> contacts = new List<Contact>();

            switch (ContactListType)
            {
                case ContactListType.ZenririaContacts:
                    KeyValuePair<string, string> searchZenririaContact = SearchedZenririaContactsList.ElementAt(e.Position);
                    // Maps the row back to its address book contact by case-insensitive name and
                    // email. If there are duplicates, the first match wins.
                    Contact zenririaContact = AddressBook.Contacts.FirstOrDefault(x => x.Name.ToLower() == searchZenririaContact.Key.ToLower() && x.EmailAddress.ToLower() == searchZenririaContact.Value.ToLower());
                    contacts.Add(zenririaContact);
                    break;
                case ContactListType.ZenririaGroups:
                    KeyValuePair<string, string> searchZenririaGroup = SearchedZenririaContactsList.ElementAt(e.Position);
                    // A group is matched by name only, and all of its contacts are added or
                    // removed together.
                    Group zenririaGroup = AddressBook.Groups.FirstOrDefault(x => x.Name.ToLower() == searchZenririaGroup.Key.ToLower());
                    zenririaGroup.Contacts.ForEach(x => contacts.Add(x));
                    break;
                case ContactListType.LocalContacts:
                    Contact localContact = SearchedDeviceContactsList.ElementAt(e.Position);
                    contacts.Add(localContact);
                    break;
            }

            if (select)
            {
                contacts.ForEach(x => AddContactToEvent(x));
            }
            else
            {
                contacts.ForEach(x => RemoveContactFromEvent(x));
            }
        }

        private bool SetCellCheckBox(View view)
        {
            ImageView imageView = view.FindViewById<ImageView>(Resource.Id.CheckImage);

            // The check mark's visibility is the row's selection state. The method returns true
            // when the mark has just become visible.
            if (imageView.Visibility == ViewStates.Visible)
            {
                imageView.Visibility = ViewStates.Gone;
                return false;
            }
            else
            {
                imageView.Visibility = ViewStates.Visible;
                return true;
            }
        }

        private void AddContactToEvent(Contact contact)
        {
            EventDetail.AddParticipant(
                new Participant
                {
                    Name = contact.Name,
                    Emailaddress = contact.EmailAddress,
                    Id = contact.Id,
                    IsOrganizer = false
                });

            RefreshTitle();
        }

        private void RemoveContactFromEvent(Contact contact)
        {
            // Removal needs a case-insensitive match on name and email, the same Id and a
            // participant who is not the organizer, so the organizer is never removed here.
            Participant participant = EventDetail.Participants.FirstOrDefault(x => x.Name.ToLower() == contact.Name.ToLower() && x.Emailaddress.ToLower() == contact.EmailAddress.ToLower() && x.Id == contact.Id && !x.IsOrganizer);

            if(participant != null)
            {
                EventDetail.Participants.Remove(participant);
            }
            
            RefreshTitle();
        }
        
        public override void NextClick()
        {
            PopBackToParticipantsFragment();
        }

        public override string GetTitle()
        {
            // Example: with three participants the title reads the translated text followed by "
            // (3)".
            return string.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.addparticipants), EventDetail.Participants.Count);
        }
    }
}
