/*
 * Offers a button that opens the account's calendar feed in another app. OnStart loads the account
 * on each start. On a click, if there is no account or no feed URL yet, the feed is activated
 * first and its returned account is used. Failures raise a ZenririaException, which is shown in a
 * dialog.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Net;

namespace Zenriria
{
	public class CalendarFeedFragment : SherlockFragment
	{
		public Button SubscribeToCalendarFeedButton { get; set; }

		public Account Account { get; set; }

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Create your fragment here
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.CalendarFeed, container, false);

			SubscribeToCalendarFeedButton = view.FindViewById<Button> (Resource.Id.SubscribeToCalendarFeedButton);

			SubscribeToCalendarFeedButton.Click += async (object sender, System.EventArgs e) => {
				if (Account == null || string.IsNullOrEmpty (Account.CalendarFeedURL)) {
					try {
						Account = await new AccountBL ().ActivateCalendarFeed ();
					} catch (ZenririaException ex) {
						new MessageBoxHelper (Activity).ExceptionDialog (ex);
						// Stops here so that a missing Account or URL is never parsed.
						return;
					}
				}
				var uri = Android.Net.Uri.Parse (Account.CalendarFeedURL.Replace ("webcal", "http"));
				var intent = new Intent (Intent.ActionView, uri);
				StartActivity (intent);
			};

			return view;
		}

		public override async void OnStart ()
		{
			base.OnStart ();
			AnalyticsHelper.TrackScreen (SherlockActivity, "CalendarFeed");
			this.SherlockActivity.SetActivityTitle (Resource.String.calendar_feed, true, true);
			try {
				// If loading fails, Account keeps its earlier value, and a later click may
				// activate the feed.
				Account = await new AccountBL ().GetAccount ();
			} catch (ZenririaException e) {
				new MessageBoxHelper (Activity).ExceptionDialog (e);
			}
		}
	}
}
