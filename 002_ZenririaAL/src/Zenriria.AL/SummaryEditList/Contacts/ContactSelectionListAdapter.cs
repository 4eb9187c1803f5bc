/*
 * Feeds a list view selectable contacts in name order. ListViewItemHelper builds each row from the
 * activity and one SelectContact.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class ContactSelectionListAdapter : BaseAdapter<object>
    {
        protected Activity Activity { get; set; }
        protected List<SelectContact> Contacts { get; set; }

        public ContactSelectionListAdapter(Activity activity, List<SelectContact> contacts)
        {
            Activity = activity;
            Contacts = contacts;
            // Sorting into a new list means later changes to the caller's list are not seen.
            // OrderBy keeps equal names in their input order, so "Bea", "Al", "Al" become "Al",
            // "Al", "Bea" with the two "Al" entries in their original order.
            Contacts = Contacts.OrderBy(item => item.Name).ToList();
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = Contacts.ElementAt(position);
            return ListViewItemHelper.CreateContactSelectionListItem(Activity, parent, item);
        }

        public override int Count
        {
            get { return Contacts.Count; }
        }
        public override object this[int index]
        {
            get { return 0; }
        }

    }
}
