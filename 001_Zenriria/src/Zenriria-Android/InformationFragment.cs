/*
 * Presents an information screen whose rows each hand off to another app through an Android
 * intent. OnCreateView inflates the layout, keeps each row in a property and attaches a click
 * handler. The social, website and planner rows open a URL for viewing, the mail row starts an
 * email to the support address, and the rate row opens the app's store listing. The social,
 * website and support targets come from ZenririaApp.Environment.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.AL;
using Android.Text;
using Zenriria.BL;
using Zenriria.Core;
using Android.Locations;
using Android.Net;
using Android.Content;

namespace Zenriria
{
	public class InformationFragment : SherlockFragment
	{
		RelativeLayout FacebookRelativeLayout { get; set; }

		RelativeLayout TwitterRelativeLayout { get; set; }

		RelativeLayout MailUsRelativeLayout { get; set; }

		RelativeLayout WebsiteRelativeLayout { get; set; }

		RelativeLayout RateUsRelativeLayout { get; set; }

		RelativeLayout DraroFenendarRelativeLayout { get; set; }

		TextView InformationTopTextView { get; set; }

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override void OnStart ()
		{
			base.OnStart ();
			// These are set in OnStart, so the screen is tracked and titled again each time it
			// becomes visible, such as after returning from an app it opened.
			AnalyticsHelper.TrackScreen (SherlockActivity, "Information");
			this.SherlockActivity.SetActivityTitle (Resource.String.information, true, true);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.Information, container, false);

			FacebookRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.FacebookRelativeLayout);
			FacebookRelativeLayout.Click += async (object sender, System.EventArgs e) => {
				var uri = Android.Net.Uri.Parse (ZenririaApp.Environment.GetFacebookUrl ());
				var intent = new Intent (Intent.ActionView, uri);
				StartActivity (intent);
			};

			TwitterRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.TwitterRelativeLayout);
			TwitterRelativeLayout.Click += async (object sender, System.EventArgs e) => {
				var uri = Android.Net.Uri.Parse (ZenririaApp.Environment.GetTwitterUrl ());
				var intent = new Intent (Intent.ActionView, uri);
				StartActivity (intent);
			};

			MailUsRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.MailUsRelativeLayout);
			MailUsRelativeLayout.Click += async (object sender, System.EventArgs e) => {
				// Type message/rfc822 narrows the handlers to email apps, and the chooser lets the
				// user pick one, with the support address prefilled as the recipient.
				var intent = new Intent (Intent.ActionSend);
				intent.SetType ("message/rfc822");
				intent.PutExtra (Intent.ExtraEmail, new string[]{ ZenririaApp.Environment.GetSupportEmailAddress () });
				StartActivity (Intent.CreateChooser (intent, ""));
			};

			WebsiteRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.WebsiteRelativeLayout);
			WebsiteRelativeLayout.Click += async (object sender, System.EventArgs e) => {
				var uri = Android.Net.Uri.Parse (ZenririaApp.Environment.GetApplicationUrl ());
				var intent = new Intent (Intent.ActionView, uri);
				StartActivity (intent);
			};

			RateUsRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.RateUsRelativeLayout);
			RateUsRelativeLayout.Click += async (object sender, System.EventArgs e) => {
				// The store URI is built from the running package name, so it points at whichever
				// package this build is installed as.
				var uri = Android.Net.Uri.Parse (string.Format ("market://details?id=" + Activity.PackageName));
				var intent = new Intent (Intent.ActionView, uri);
				try {
					StartActivity (intent);
				} catch (ActivityNotFoundException) {
					var uri2 = Android.Net.Uri.Parse (string.Format ("http://play.google.com/store/apps/details?id=" + Activity.PackageName));
					StartActivity (new Intent (Intent.ActionView, uri2));
				}
			};

			DraroFenendarRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.DraroFenendarRelativeLayout);
			DraroFenendarRelativeLayout.Click += async (object sender, System.EventArgs e) => {
				var uri = Android.Net.Uri.Parse ("http://planner-app.example/");
				var intent = new Intent (Intent.ActionView, uri);
				StartActivity (intent);
			};

			return view;
		}
	}
}
