using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zenriria.Core.Helpers;
using Zenriria.Core.Constants.Routes;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class AccountAdapter: BaseAdapter<object>
    {
        public Activity Activity 
        {
            get;
            set;
        }

        public Account Account
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountAdapter"/> class.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="account">Account.</param>
        public AccountAdapter(Activity activity, Account account)
        {
            Activity = activity;
            Account = account;            
        }

        #region implemented abstract members of BaseAdapter
		/// <summary>
		/// Returns a list item id for the specified position.
		/// </summary>
		/// <param name='position'>
		/// The position of the item on the list to return the id for.
		/// </param>
        public override long GetItemId (int position)
        {
            return 0;
        }
        /// <summary>
        /// Gets the view for the row, depending on the position in the list
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="position">Position.</param>
        /// <param name="convertView">Convert view.</param>
        /// <param name="parent">Parent.</param>
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            if(position == 0)
            {
                return ListViewItemHelper.CreateListHeader(Activity, parent, "", false);
            }
            else if (position == 1)
            {
                return ListViewItemHelper.CreateKeyValueListItem(Activity, parent, Resource.String.Name, Account.Name, true);
            }
            else if (position == 2)
            {
                return ListViewItemHelper.CreateListHeader(Activity, parent, LanguageHelper.GetTranslation(Activity, Resource.String.email_address), false);
            }
            else if(position == 3)
            {
                return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, Account.MainEmailAddress, true);
            }
            else if(position < (3 + Account.EmailAddresses.Count))
            {
                var index = position - 4;
                var item = Account.EmailAddresses.Where(x => x.IsPrimary == false).ElementAt(index);
                return ListViewItemHelper.CreateSingleRowListItem(Activity, parent, item.EmailAddress, true);
            }
            else
            {
                return ListViewItemHelper.CreateEditListItem(Activity, parent, Resource.String.add_email_address);
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
			get
			{
                return 3 + Account.EmailAddresses.Count + 1;
			}
        }

        /// <summary>
        /// Gets the group or item by index.
        /// </summary>
        /// <value>The <see cref="System.Object"/>.</value>
        /// <param name="index">Index.</param>
        public override object this[int index]
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
