/*
 * Edits, adds or removes one of the account's email addresses, and picks the mode from whether
 * EmailAddress was set before the fragment was shown: null means add, otherwise edit. The
 * lifecycle methods use that same null check to choose the tracked screen name, the title and the
 * menu items, and OnCreateView fills the text field that the add and edit actions later read. Menu
 * selections go to the actions. Each action calls AccountBL, then shows a toast and closes the
 * fragment on success, or shows an error dialog when a ZenririaException is thrown.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Xamarin.ActionbarSherlockBinding.Widget;
using System;
using Zenriria.BL;
using Zenriria.Core;
using Android.Support.V4.App;
using Android.Content;
using Zenriria.Model;

namespace Zenriria
{
	public class AccountEmailAddressEditFragment : SherlockFragment
	{
		/// <summary>
		/// The caller sets this before the fragment is added; a null value selects add mode for the
		/// whole lifecycle.
		/// </summary>
		public AccountEmailAddress EmailAddress {
			get ;
			set ;
		}

		public EditText EmailAddressEditText {
			get ;
			set ;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Create your fragment here
			HasOptionsMenu = true;

			// Keeps this instance across configuration changes. EmailAddress is held only in a
			// property, not in the arguments bundle, so this is what lets it survive a rotation.
			RetainInstance = true;
		}

		public override void OnStart ()
		{
			base.OnStart ();

			if (EmailAddress == null) {
				AnalyticsHelper.TrackScreen (SherlockActivity, "Add email address");
			} else {
				AnalyticsHelper.TrackScreen (SherlockActivity, "Edit email address");
			}
		}

		public override void OnResume ()
		{
			base.OnResume ();

			if (EmailAddress == null) {
				SherlockActivity.SetActivityTitle (Resource.String.add_email_address, true, true);
			} else {
				SherlockActivity.SetActivityTitle (Resource.String.edit_email_address, true, true);
			}
		}


		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.AccountEmailAddressEdit, container, false);

			EmailAddressEditText = view.FindViewById<EditText> (Resource.Id.EmailAddressEditText);
			// In add mode the field starts empty; in edit mode it shows the current address.
			if (EmailAddress != null) {
				EmailAddressEditText.Text = EmailAddress.EmailAddress;
			}

			return view;
		}

		public override void OnCreateOptionsMenu (Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);

			// Only allow deleting of non main email address
			if (EmailAddress != null) {
				if (!EmailAddress.IsPrimary) {
					MenuItemHelper.CreateRemove (menu);
				}
			}
			// Accept is added in both modes, so a primary address can be edited but not removed.
			MenuItemHelper.CreateAccept (menu);
		}

		public override bool OnOptionsItemSelected (Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
		{
			// ID 9 opens the removal confirmation and ID 11 saves, adding or editing by the same
			// null check. Every selection, matched or not, is reported as handled.
			if (item.ItemId == 9) {
				RemoveEmailAddressConfirmation ();
			} else if (item.ItemId == 11) {
				if (EmailAddress == null) {
					AddEmailAddress ();
				} else {
					EditEmailAddress ();
				}
			}

			return true;
		}

		#region Actions

		public async void RemoveEmailAddressConfirmation ()
		{
			this.HideKeyboard ();
			var messageBoxHelper = new MessageBoxHelper (Activity);

			var title = LanguageHelper.GetTranslation (Activity, Resource.String.remove_email_address);
			var message = string.Format (
				              LanguageHelper.GetTranslation (Activity, Resource.String.remove_email_address_question),
				              EmailAddress.EmailAddress);
			var positiveButton = LanguageHelper.GetTranslation (Activity, Resource.String.remove);
			var negativeButton = LanguageHelper.GetTranslation (Activity, Resource.String.cancel);

			var fragment = messageBoxHelper.GetConfirmationMessageBox (title, message, negativeButton, positiveButton, "");
			var ft = Activity.SupportFragmentManager.BeginTransaction ();
			((DialogFragment)fragment).Show (ft, "dialog_fragment");

			// Removal happens only when the user confirms; cancelling leaves the address
			// untouched.
			fragment.PositiveEventHandler += async (sender, e) => {
				new EventBL ();
				try {
					RemoveEmailAddress ();
				} catch (ZenririaException ex) {
					new MessageBoxHelper (Activity).ExceptionDialog (ex);
				}
			};

		}

		public async void RemoveEmailAddress ()
		{
			try {
				await new AccountBL ().RemoveEmailAddress (EmailAddress);
				ToastHelper.ShowEmailAddressRemoved (Activity, EmailAddress.EmailAddress);
				this.RemoveFragment ();
			} catch (ZenririaException ex) {
				new MessageBoxHelper (Activity).ExceptionDialog (ex);
			}
		}

		public async void AddEmailAddress ()
		{
			this.HideKeyboard ();
			try {
				await new AccountBL ().AddEmailAddress (EmailAddressEditText.Text);
				ToastHelper.ShowEmailAddressAddedConfirm (Activity, EmailAddressEditText.Text);
				this.RemoveFragment ();
			} catch (ZenririaException ex) {
				new MessageBoxHelper (Activity).ExceptionDialog (ex);
			}
		}

		public async void EditEmailAddress ()
		{
			this.HideKeyboard ();

			// Saving unchanged text just closes the screen without a server call. The comparison
			// is exact and case-sensitive, so changing only the letter case of an address still
			// goes to AccountBL.
			if (EmailAddress.EmailAddress == EmailAddressEditText.Text) {
				this.RemoveFragment ();
				return;
			}
			
			try {
				await new AccountBL ().EditEmailAddress (EmailAddress, EmailAddressEditText.Text);
				ToastHelper.ShowEmailAddressEditConfirm (Activity, EmailAddressEditText.Text);
				this.RemoveFragment ();
			} catch (ZenririaException ex) {
				new MessageBoxHelper (Activity).ExceptionDialog (ex);
			}
		}

		#endregion
	}
}
