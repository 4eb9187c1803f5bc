/*
 * Feeds a list view selectable groups sorted by name. ListViewItemHelper builds each row from the
 * activity and one SelectGroup.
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
    public class GroupSelectionListAdapter : BaseAdapter<object>
    {
        protected Activity Activity { get; set; }
        protected List<SelectGroup> Groups { get; set; }

        public GroupSelectionListAdapter(Activity activity, List<SelectGroup> groups)
        {
            Activity = activity;
            Groups = groups;
            // The adapter keeps its own sorted copy, so positions follow name order rather than
            // the caller's order. Edits made to the caller's list afterwards are not reflected.
            Groups = Groups.OrderBy(item => item.Name).ToList();
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = Groups.ElementAt(position);
            return ListViewItemHelper.CreateGroupSelectionListItem(Activity, parent, item);
        }

        public override int Count
        {
            // On a List, Count() returns the stored count without walking the items.
            get { return Groups.Count(); }
        }
        public override object this[int index]
        {
            get { return 0; }
        }

    }
}
