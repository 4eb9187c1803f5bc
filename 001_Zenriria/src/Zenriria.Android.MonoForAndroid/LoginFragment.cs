/*
 * Collects an email address and registers this device with it, or opens the Facebook login URL
 * instead. Register copies the typed address, the app version, the device id and the device type
 * into a RegisterDevice and awaits account creation. On success it hides the keyboard and swaps in
 * LoginConfirmationFragment; a ZenririaException shows an error dialog instead. The Enter key and
 * the next-step button both call Register, which guards itself with IsProcessingRegister.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Net;
using Android.Content.PM;
using Zenriria.Model;
using Zenriria.BL;
using Zenriria.Core;
using Xamarin.ActionbarSherlockBinding;
using ActionBarSherlock.App;
using Zenriria.AL;

namespace Zenriria
{
	public class LoginFrament : SherlockFragment
	{
		public EditText EmailAddressEditText { get; set; }
		public Button NextStepButton { get; set; }
		public TextView DescriptionTextView { get; set; }
		public Button FacebookButton { get; set; }
		public ImageView LogoImageView { get; set; }

		public override void OnCreate(Bundle savedInstanceState)	
		{
			base.OnCreate(savedInstanceState);
			RetainInstance = true;
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			RetainInstance = true;
			var root = inflater.Inflate(Resource.Layout.login, container, false);
			this.EmailAddressEditText = root.FindViewById<EditText>(Resource.Id.login_emailaddress_edittext);
			this.EmailAddressEditText.KeyPress += (object sender, View.KeyEventArgs e) =>
			{
				// Only an Enter key-down submits. Every other key, including the matching Enter
				// key-up, is left unhandled so the edit text still receives typing.
				if (e.KeyCode == Keycode.Enter && e.Event.Action == KeyEventActions.Down)
				{
					e.Handled = true;
					Register();
				}
				else
				{
					e.Handled = false;
				}
			};
			NextStepButton = root.FindViewById<Button>(Resource.Id.main_nextstep_button);

			NextStepButton.Click += delegate { Register(); };
			this.DescriptionTextView = root.FindViewById<TextView>(Resource.Id.login_description_textview);
			this.DescriptionTextView.Text = this.Activity.GetTranslation(Resource.String.Login_EmailAddressIntro);

			FacebookButton = root.FindViewById<Button>(Resource.Id.login_facebook_button);
			// Opens the login URL through a view intent and then finishes the hosting activity.
			FacebookButton.Click += delegate { Facebook(); (this.SherlockActivity).Finish(); };

			LogoImageView = root.FindViewById<ImageView>(Resource.Id.login_logo_imageview);

			return root;
		}

		/// <summary>
		/// Set for the whole of a Register call, so a second Enter press or click that arrives
		/// during the await returns at once.
		/// </summary>
		public bool IsProcessingRegister { get; set; }

		public void Facebook() {
			AnalyticsHelper.TrackEvent ((SherlockFragmentActivity)this.Activity, "login", "facebook", "authenticate");
			var uri = Android.Net.Uri.Parse(Zenriria.BL.BaseBL.Environment.GetFacebookLoginUrl());
			var intent = new Intent(Intent.ActionView, uri);
           	this.StartActivity(intent);
		}

		public async void Register()
		{
			if(IsProcessingRegister) return;
			IsProcessingRegister = true;
			NextStepButton.Enabled = false;

			// Flags of 0 request no extra package data, and only VersionName is read from the
			// result.
			var info = this.Activity.PackageManager.GetPackageInfo (this.Activity.PackageName, 0);

			var registerDevice = new RegisterDevice();
			registerDevice.EmailAddress = this.EmailAddressEditText.Text;
			registerDevice.Version = info.VersionName;
			registerDevice.DeviceToken = DeviceManager.Instance.DeviceId;
			registerDevice.DeviceType = Zenriria.Model.BaseModel.Environment.GetDeviceType();
			try
			{
				var accountBL = new AccountBL();
				var device = await accountBL.CreateDeviceUser(registerDevice);

				this.HideKeyboard();
				// Reached only when CreateDeviceUser completes without throwing, and the
				// confirmation fragment is loaded under the guest fragment tag.
				this.LoadFragment(new LoginConfirmationFragment(), FragmentHelper.GuestFragmentTag);

			}
			catch (ZenririaException ex)
			{
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
			// The button and the guard are both restored after success or a ZenririaException,
			// which allows another attempt.
			NextStepButton.Enabled = true;
			IsProcessingRegister = false;
		}


        public async override void OnStart()
        {          

            base.OnStart();

			this.SherlockActivity.SetActivityTitle(Resource.String.ScreenLoginConfirmationTitle, false, false);

			AnalyticsHelper.TrackScreen(this.SherlockActivity, "Login");

		}
	}
}
