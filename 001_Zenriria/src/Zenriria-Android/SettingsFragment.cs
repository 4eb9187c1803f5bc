/*
 * Shows the settings list and turns taps on fixed row positions into navigation, logout or a
 * support email. OnStart fetches the account through AccountBL and builds the adapter from it,
 * showing an error dialog if the fetch fails. Logout goes through a confirmation dialog. Only its
 * positive button signs out, clears the current address book and replaces this activity with the
 * login activity.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Core;
using Zenriria.BL;
using Android.Support.V4.App;
using Zenriria.Model;

namespace Zenriria
{
	public class SettingsFragment : BaseSherlockListFragment
	{
		public Account Account {
			get;
			set;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}
			
		public override void OnResume ()
		{
			base.OnResume ();
			this.SherlockActivity.SetActivityTitle (LanguageHelper.GetTranslation (Activity, Resource.String.settings), false, true);
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			// Empties the activity title on destroy, undoing what OnResume set.
			this.SherlockActivity.SetActivityTitle ("", false, true);
		}

		public override void OnPause ()
		{
			base.OnPause ();
		}

		public override async void OnStart ()
		{
			base.OnStart ();
			AnalyticsHelper.TrackScreen (this.SherlockActivity, "Settings");
			try {
				Account = await new AccountBL ().GetAccount ();

				this.ListAdapter = new SettingsAdapter (Activity, Account);
			} catch (ZenririaException e) {
				new MessageBoxHelper (Activity).ExceptionDialog (e);
			}
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			base.OnListItemClick (l, v, position, id);

			// Only rows 1, 3, 5, 7 and 8 react; any other position, including 0, does nothing.
			if (position == 1) {
				this.LoadFragment (new AccountFragment (), FragmentHelper.SettingsFragmentTag);
			} else if (position == 3) {
				LogoutConfirmation ();
			} else if (position == 5) {
				this.LoadFragment (new AddressBookFragment (), FragmentHelper.AddressBookFragmentTag);
			} else if (position == 7) {
				this.LoadFragment (new InformationFragment (), FragmentHelper.SettingsFragmentTag);
			} else if (position == 8) {
				Intent intent = new Intent (Intent.ActionSend);
				intent.SetType ("message/rfc822");
				// The subject is the translated support string followed by " (android app)".
				intent.PutExtra (Intent.ExtraSubject, string.Format ("{0} (android app)", LanguageHelper.GetTranslation (Activity, Resource.String.support)));
				intent.PutExtra (Intent.ExtraEmail, new string[]{ ZenririaApp.Environment.GetSupportEmailAddress () });
				// The body starts with three blank lines. Below them come the device name, Android
				// version and app version, each on its own "label: value" line.
				var body = string.Format (
					            "\n\n\n" +
					            "{0}: {1} \n" +
					            "{2}: {3} \n" +
					            "{4}: {5}",
					            "Device", DeviceHelper.GetDevice (),
					            "Android version", DeviceHelper.GetAndroidVersion (),
					            "App version", DeviceHelper.GetAppVersion (Activity));
				intent.PutExtra (Intent.ExtraText, body);
				var chooserIntent = Intent.CreateChooser (intent, "");
				StartActivity (chooserIntent);
			}
		}

		public void LogoutConfirmation ()
		{
			var messageBoxHelper = new MessageBoxHelper (Activity);

			var title = LanguageHelper.GetTranslation (Activity, Resource.String.logout);
			var message = LanguageHelper.GetTranslation (Activity, Resource.String.logout_question);
			var positiveButton = LanguageHelper.GetTranslation (Activity, Resource.String.logout);
			var negativeButton = LanguageHelper.GetTranslation (Activity, Resource.String.cancel);

			var fragment = messageBoxHelper.GetConfirmationMessageBox (title, message, negativeButton, positiveButton, "");
			var ft = Activity.SupportFragmentManager.BeginTransaction ();
			((DialogFragment)fragment).Show (ft, "dialog_fragment");

			fragment.PositiveEventHandler += async (sender, e) => {
				try {
					AnalyticsHelper.TrackEvent (SherlockActivity, "Account", "Logout", "");
					new AccountBL ().Logout ();
					// Clears the shared current address book, so nothing from this session stays
					// set in DeviceManager after logout.
					DeviceManager.Instance.CurrentAddressBook = null;
					Activity.StartActivity (typeof(NewLoginActivity));
					// Finishing the activity removes it from the back stack, so pressing back on
					// the login screen does not return here.
					Activity.Finish ();
				} catch (ZenririaException ex) {
					new MessageBoxHelper (Activity).ExceptionDialog (ex);
				}
			};
		}
	}
}
