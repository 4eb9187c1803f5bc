/*
 * Feeds a list view one row per contact in the whole address book, not one per group member. Each
 * row also gets the edited group, so ListViewItemHelper can tie that contact to it. The row count
 * comes from AddressBook.Contacts.Count.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Linq;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class EditGroupContactsListAdapter : BaseAdapter<object>
    {
        protected Activity Activity { get; set; }
        protected EditGroup EditGroup { get; set; }
        protected AddressBook AddressBook { get; set; }

        public EditGroupContactsListAdapter(Activity activity, EditGroup editGroup, AddressBook addressBook)
        {
            Activity = activity;
            EditGroup = editGroup;
            AddressBook = addressBook;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        /// <summary>
        /// convertView is not reused: every call asks the helper for a new row for the contact at
        /// that position.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = AddressBook.Contacts.ElementAt(position);
            return ListViewItemHelper.CreateEditGroupContactListItem(Activity, parent, EditGroup, item);
        }

        public override int Count
        {
            get { return AddressBook.Contacts.Count; }
        }
        public override object this[int index]
        {
            get { return 0; }
        }

    }
}
