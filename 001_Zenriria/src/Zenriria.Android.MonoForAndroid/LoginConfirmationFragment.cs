/*
 * Shows the email address of the stored device after sign-up and lets the user either discard it
 * or confirm it. Confirmation comes from the continue button or from any resume after the first.
 * It awaits device validation: on success it starts the logged-in activity and finishes this one,
 * and on a ZenririaException it shows the error in a dialog. RetainInstance keeps the same
 * fragment object across configuration changes, so the resume flag survives them.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Content.PM;
using Zenriria.Model;
using Zenriria.BL;
using Zenriria.Core;
using Xamarin.ActionbarSherlockBinding;
using ActionBarSherlock.App;
using Zenriria.AL;

namespace Zenriria
{
	public class LoginConfirmationFragment : SherlockFragment
	{
		public TextView EmailAddressTextView { get; set; }
		public Button AgainButton { get; set; }
		public Button ContinueButton { get; set; }

		public override void OnCreate(Bundle savedInstanceState)	
		{
			base.OnCreate(savedInstanceState);
			RetainInstance = true;
		}
			
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			var root = inflater.Inflate(Resource.Layout.loginconfirmation, container, false);
			this.EmailAddressTextView = root.FindViewById<TextView>(Resource.Id.loginconfirmation_emailaddress);

			
			AgainButton = root.FindViewById<Button>(Resource.Id.loginconfirmation_edit_button);
			AgainButton.Click += async (object sender, EventArgs e) =>
			{
				AgainButton.Enabled = false;
				var accountBL = new AccountBL();
				accountBL.Logout();
				// Logs out and clears the stored account before this fragment is removed.
				this.RemoveFragment ();
				AgainButton.Enabled = true;
			};

			ContinueButton = root.FindViewById<Button>(Resource.Id.loginconfirmation_continue_button);
			ContinueButton.Click += async (object sender, EventArgs e) =>
				{
				// Stays disabled while validation is awaited, so another tap cannot start a second
				// one, and is re-enabled after success or a ZenririaException.
				ContinueButton.Enabled = false;
					try
					{
						var device = await new AccountBL().ValidateDevice();

					Activity.StartActivity (typeof(LoggedInActivity));
					Activity.Finish ();
					}
					catch (ZenririaException ex)
					{
					new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
					}
				ContinueButton.Enabled = true;
				};

			this.SetFormValues();
			return root;
		}


		public void SetFormValues()
		{
			var device = new AccountBL().GetDevice();

			// When no device is stored, the text view keeps its layout text.
			if (device != null)
			{
				this.EmailAddressTextView.Text = device.EmailAddress;
			}
		}

        public override void OnStart()
        {
			base.OnStart ();
			this.SherlockActivity.SetActivityTitle(Resource.String.ScreenLoginConfirmationTitle, true, true);

			AnalyticsHelper.TrackScreen(this.SherlockActivity, "Login confirmation");
        }

		public bool IsNotFirstTime { get; set; }

		public override async void OnResume()
		{
			base.OnResume ();
			// The first resume follows creation and only sets the flag. Later resumes, such as
			// after returning from another app, retry validation in the same way as the continue
			// button.
			if (!IsNotFirstTime) {
				IsNotFirstTime = true;
				return;
			}
			ContinueButton.Enabled = false;
			try
			{
				var device = await new AccountBL().ValidateDevice();

			Activity.StartActivity (typeof(LoggedInActivity));
			Activity.Finish ();
			}
			catch (ZenririaException ex)
			{
			new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
			ContinueButton.Enabled = true;
		}


	}
}
