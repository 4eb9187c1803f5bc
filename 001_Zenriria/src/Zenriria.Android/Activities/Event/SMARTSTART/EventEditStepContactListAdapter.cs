/*
 * Adapts a list of contacts for an Android list view in an event-editing step, drawing one row per
 * contact and marking rows already among the event's participants with a check image. Rows come
 * either from name/email string pairs or from Contact objects, and ContactListType decides which
 * builder GetView calls. Count reads whichever of those two lists was set, so the type passed to
 * the constructor must match the list supplied. In the pair list, an entry with an empty email
 * stands for an AddressBook group of that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.AL.Infrastructure;
using Zenriria.AL.Views;
using Zenriria.Model;
using Java.Lang;
using Math = System.Math;
using String = Java.Lang.String;

namespace Zenriria.Activities.Event.SMARTSTART
{
    public class EventEditStepContactListAdapter : BaseAdapter<object>
    {
        /// <summary>
        /// Its Participants are what the check marks are compared against, so rows only reflect
        /// participants present when the row is built.
        /// </summary>
        public EventDetail EventDetail;
        public ContactListType ContactListType;
        public AddressBook AddressBook;

        private List<KeyValuePair<string, string>> zenririaContacts;
        private Android.Support.V4.App.FragmentActivity fragmentActivity;
        private EventDetail EventDetail1;
        private ContactListType contactListType;

        public Activity Activity { get; set; }
        public List<KeyValuePair<string, string>> ZenririaContactsList { get; set; }
        public List<Contact> LocalContactList { get; set; }

        /// <summary>
        /// Sets only ZenririaContactsList, so pair with ContactListType ZenririaContacts or
        /// ZenririaGroups, or GetView would read the unset Contact list and fail.
        /// </summary>
        public EventEditStepContactListAdapter(List<KeyValuePair<string, string>> contactsList, Activity activity, EventDetail eventDetail, AddressBook addressBook, ContactListType contactListType)
        {
            ZenririaContactsList = contactsList;
            Activity = activity;
            EventDetail = eventDetail;
            AddressBook = addressBook;
            ContactListType = contactListType;
        }

        /// <summary>
        /// Sets only LocalContactList, matching ContactListType.LocalContacts.
        /// </summary>
        public EventEditStepContactListAdapter(List<Contact> contactsList, Activity activity, EventDetail eventDetail, AddressBook addressBook, ContactListType contactListType)
        {
            LocalContactList = contactsList;
            Activity = activity;
            EventDetail = eventDetail;
            AddressBook = addressBook;
            ContactListType = contactListType;
        }

        public EventEditStepContactListAdapter(List<KeyValuePair<string, string>> zenririaContacts, Android.Support.V4.App.FragmentActivity fragmentActivity, EventDetail EventDetail1, ContactListType contactListType)
        {
            this.zenririaContacts = zenririaContacts;
            this.fragmentActivity = fragmentActivity;
            this.EventDetail1 = EventDetail1;
            this.contactListType = contactListType;
        }

        public override object this[int position]
        {
            get { return 1; }
        }

        public override int Count
        {
            get
            {
                // The pair list wins when both are set; with neither set the list shows no rows.
                if (ZenririaContactsList != null)
                    return ZenririaContactsList.Count;
                if (LocalContactList != null)
                    return LocalContactList.Count;
                return 0;
            }
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A blank view is returned when ContactListType names none of the three handled kinds.
            View view = new View(Activity);

            if (ContactListType == ContactListType.ZenririaContacts || ContactListType == ContactListType.ZenririaGroups)
            {
                view = CreateZenririaContactCell(Activity, parent, position);
            }
            else if (ContactListType == ContactListType.LocalContacts)
            {
                view = CreateLocalContactCell(Activity, parent, position);
            }

            return view;
        }

        public View CreateZenririaContactCell(Activity activity, ViewGroup parent, int position)
        {
            // Key holds the display name and Value the email address.
            KeyValuePair<string, string> contact = ZenririaContactsList.ElementAt(position);

            // A new row is inflated on every call and convertView is not reused, so every row
            // starts hidden-check and unfilled.
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.EventEditStepContactListCell, parent, false);

            view.FindViewById<TextView>(Resource.Id.ContactNameTextView).Text = contact.Key;
                
            // An empty email hides both the email line and the picture, since the picture is
            // looked up by email.
            if(string.IsNullOrEmpty(contact.Value))
            {
                view.FindViewById<TextView>(Resource.Id.ContactEmailTextView).Visibility = ViewStates.Gone;
                view.FindViewById<ImageView>(Resource.Id.ContactsImageView).Visibility = ViewStates.Gone;
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.ContactEmailTextView).Text = contact.Value;

                // When no picture is found the image view keeps whatever the layout gives it.
                Bitmap bitmap = LocalContactsHelper.Instance.GetContactBitmap(contact.Value);
                if (bitmap != null)
                {
                    CircleDrawable drawable = new CircleDrawable(bitmap);
                    view.FindViewById<ImageView>(Resource.Id.ContactsImageView).SetImageDrawable(drawable);
                }
            }

            // A direct match needs both name and email to be equal; for a group row the email is
            // empty, so this only matches a participant with the same name and an empty or null
            // address.
            bool contains = EventDetail.Participants.Any(x => x.Name == contact.Key && x.Emailaddress == contact.Value);

            // Only rows with an empty email are looked up as groups, by exact name.
            var group = AddressBook.Groups.FirstOrDefault(x => x.Name == contact.Key && string.IsNullOrEmpty(contact.Value));
            bool haveAllGroupContactsBeenSelected = true;
            // A group counts as fully selected only if every member matches a participant on name,
            // email and Id; for example 2 of 3 members present leaves the flag false. A missing or
            // empty group is never counted as selected.
            if (group != null && group.Contacts != null && group.Contacts.Count > 0)
            {
                group.Contacts.ForEach(x =>
                {
                    if (!EventDetail.Participants.Any(p => p.Name == x.Name && p.Emailaddress == x.EmailAddress && p.Id == x.Id))
                    {
                        haveAllGroupContactsBeenSelected = false;
                    }
                });
            }
            else
                haveAllGroupContactsBeenSelected = false;

            // The check image is only ever made visible here, never hidden, relying on the freshly
            // inflated layout for the unchecked state.
            if(contains || haveAllGroupContactsBeenSelected)
            {
                view.FindViewById<ImageView>(Resource.Id.CheckImage).Visibility = ViewStates.Visible;
            }

            return view;
        }

        public View CreateLocalContactCell(Activity activity, ViewGroup parent, int position)
        {
            Contact contact = LocalContactList.ElementAt(position);
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.EventEditStepContactListCell, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.ContactNameTextView).Text = contact.Name;
            // Unlike the pair rows, the picture comes from the contact's own thumbnail and is not
            // hidden when the email is empty.
            if (string.IsNullOrEmpty(contact.EmailAddress))
            {
                view.FindViewById<TextView>(Resource.Id.ContactEmailTextView).Visibility = ViewStates.Gone;
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.ContactEmailTextView).Text = contact.EmailAddress;
            }

            if(contact.ThumbNail != null)
            {
                CircleDrawable drawable = new CircleDrawable(contact.ThumbNail);
                view.FindViewById<ImageView>(Resource.Id.ContactsImageView).SetImageDrawable(drawable);
            }

            // Matching uses name and email only, not Id, so two contacts sharing both values show
            // the same check state.
            if (EventDetail.Participants.Any(x => x.Name == contact.Name && x.Emailaddress == contact.EmailAddress))
            {
                view.FindViewById<ImageView>(Resource.Id.CheckImage).Visibility = ViewStates.Visible;
            }

            return view;
        }
    }
}
