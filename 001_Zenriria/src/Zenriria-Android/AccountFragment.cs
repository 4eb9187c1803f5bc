/*
 * Shows the signed-in account as a list and opens the matching edit screen for a tapped row. The
 * account is fetched through AccountBL on every resume and on the refresh menu item, and each
 * fetch replaces the list adapter. OnListItemClick then maps row positions onto Account's email
 * addresses to choose which AccountEmailAddressEditFragment to open.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Widget;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Zenriria.BL;
using Zenriria.Core;
using Android.Content;
using System;
using Zenriria.Model;
using System.Linq;

namespace Zenriria
{
	public class AccountFragment : BaseSherlockListFragment
	{
		public Account Account { get; set; }

		public AccountFragment ()
		{
			RetainInstance = true;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			HasOptionsMenu = true;
		}

		public override void OnCreateOptionsMenu (Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);

			MenuItemHelper.CreateRefresh (menu);
		}

		public override bool OnOptionsItemSelected (Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
		{
			if (item.ItemId == 10) {
				Refresh (true, item);
				MenuItemHelper.StopRefresh (item);
				ToastHelper.ShowAccountRefreshed (Activity);
			}

			return false;
		}

		public override void OnStart ()
		{
			base.OnStart ();
			AnalyticsHelper.TrackScreen (SherlockActivity, "Account");
		}

		public override async void OnResume ()
		{
			base.OnResume ();
			this.SherlockActivity.SetActivityTitle (Resource.String.account, true, true);
			// Runs on every resume, so the list is fetched and rebuilt whenever the fragment comes
			// back into view.
			Refresh ();
		}

		/// <summary>
		/// The spinner on the menu item is started and stopped only for a user refresh that passes
		/// an item. A failed fetch shows an error dialog and keeps the previous Account and
		/// adapter.
		/// </summary>
		public async void Refresh (bool userRefresh = false, Xamarin.ActionbarSherlockBinding.Views.IMenuItem item = null)
		{
			if (userRefresh && item != null) {
				MenuItemHelper.StartRefresh (Activity, item);
			}
			try {
				Account = await new AccountBL ().GetAccount ();
				this.ListAdapter = new AccountAdapter (Activity, Account);
			} catch (ZenririaException e) {
				new MessageBoxHelper (Activity).ExceptionDialog (e);
			}
			if (userRefresh && item != null) {
				MenuItemHelper.StopRefresh (item);
			}
		}


		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			if (position == 1) {
				this.LoadFragment (new AccountEditFragment (Account), FragmentHelper.SettingsFragmentTag);
			} else if (position == 3) {
				// Row 3 opens the main address. If no address matches MainEmailAddress, null is
				// passed and the edit screen opens in add mode.
				var emailAddress = Account.EmailAddresses.FirstOrDefault (item => item.EmailAddress == Account.MainEmailAddress);
				var fragment = new AccountEmailAddressEditFragment ();
				fragment.EmailAddress = emailAddress;
				this.LoadFragment (fragment, FragmentHelper.SettingsFragmentTag);
			} else if (position < 3 + Account.EmailAddresses.Count && position > 3) {
				var positionCount = position - 4;
				var emailAddress = Account.EmailAddresses.Where (item => item.IsPrimary == false).ElementAt (positionCount);
				var fragment = new AccountEmailAddressEditFragment ();
				fragment.EmailAddress = emailAddress;
				this.LoadFragment (fragment, FragmentHelper.SettingsFragmentTag);
			} else if (position == 3 + Account.EmailAddresses.Count) {
				this.LoadFragment (new AccountEmailAddressEditFragment (), FragmentHelper.SettingsFragmentTag);
			}
		}
	}
}
