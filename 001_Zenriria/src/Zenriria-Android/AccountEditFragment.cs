/*
 * Lets the user edit an account's name, filled in from the Account passed to the constructor or
 * left blank when there is none. The options menu adds cancel and accept items. Accepting runs
 * Save, which stores the account through AccountBL and closes the fragment. A ZenririaException is
 * shown in a dialog and leaves the fragment open.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.BL;
using Zenriria.Core;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Xamarin.ActionbarSherlockBinding.Widget;
using Zenriria.Model;

namespace Zenriria
{
	public class AccountEditFragment : SherlockFragment
	{
		public EditText NameEditText { get; set; }

		public Account Account { get; set; }

		public AccountEditFragment ()
		{
		}

		public AccountEditFragment (Account account)
		{
			Account = account;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Create your fragment here
			HasOptionsMenu = true;
		}

		public override void OnStart ()
		{
			base.OnStart ();

			this.SherlockActivity.SetActivityTitle (Resource.String.edit_yourself, true, true);
			AnalyticsHelper.TrackScreen (SherlockActivity, "Edit account");
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.AccountEdit, container, false);

			NameEditText = view.FindViewById<EditText> (Resource.Id.NameEditText);
			// With no Account the box stays empty, and Save then creates a new account.
			if (Account != null)
				NameEditText.Text = Account.Name;

			return view;
		}

		public override void OnCreateOptionsMenu (Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);

			MenuItemHelper.CreateCancel (menu);
			MenuItemHelper.CreateAccept (menu);
		}

		public override bool OnOptionsItemSelected (Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
		{
			// Item 8 closes the fragment without saving, and item 11 saves. The method returns
			// true for every item, including ids it does not handle.
			if (item.ItemId == 8) {
				this.RemoveFragment ();
			}
			if (item.ItemId == 11) {
				Save ();
			}

			return true;
		}

		public async void Save ()
		{
			try {
				if (Account == null)
					Account = new Account ();
				Account.Name = NameEditText.Text;
				// The saved account returned by SetAccount replaces the local one.
				Account = await new AccountBL ().SetAccount (Account);
				// Reached only after a successful save, so on failure the user can correct the
				// name and accept again.
				this.RemoveFragment ();
			} catch (ZenririaException ex) {
				new MessageBoxHelper (Activity).ExceptionDialog (ex);
			}
		}
	}
}
