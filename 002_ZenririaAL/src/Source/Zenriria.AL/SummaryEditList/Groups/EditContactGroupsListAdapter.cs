/*
 * Feeds a list view one editable row per group. ListViewItemHelper builds each row from the
 * activity, the edited contact and the group at that position. Count and GetView both read the
 * same Groups sequence, so it must not change between their calls.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class EditContactGroupsListAdapter : BaseAdapter<object>
    {
        protected Activity Activity { get; set; }
        protected IEnumerable<Group> Groups { get; set; }
        protected EditContact EditContact { get; set; }

        public EditContactGroupsListAdapter(Activity activity, IEnumerable<Group> groups, EditContact editContact)
        {
            Activity = activity;
            Groups = groups;
            EditContact = editContact;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // When the sequence is not an indexed list, ElementAt walks it from the start. A
            // position past its end throws ArgumentOutOfRangeException.
            var item = Groups.ElementAt(position);
            return ListViewItemHelper.CreateEditContactGroupListItem(Activity, parent, EditContact, item);
        }

        public override int Count
        {
            get { return Groups.Count(); }
        }
        public override object this[int index]
        {
            get { return 0; }
        }

    }
}
