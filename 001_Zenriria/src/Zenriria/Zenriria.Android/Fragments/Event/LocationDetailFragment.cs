/*
 * Shows the location currently held on DeviceManager for the current event, with a row that opens
 * SetLocationActivity.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Views;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Model;
using Zenriria.Activities.Event;
using Xamarin.ActionbarSherlockBinding.App;

namespace Zenriria
{
	public class LocationDetailFragment : BaseSherlockListFragment
	{
		public LocationDetailFragment () 
		{
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override void OnResume ()
		{
			base.OnResume ();

			// The adapter is rebuilt on every resume from the DeviceManager values, so returning
			// from SetLocationActivity shows whatever they hold then.
			ListAdapter = new LocationDetailAdapter (Activity, EventDetail, EventLocation);

			SetActivityTitle (SherlockActivity, Resource.String.EventLocationDetail_Title, true, true);
		}

		public override void OnStart ()
		{
			base.OnStart ();

			AnalyticsHelper.TrackScreen (SherlockActivity, "Event location detail");
		}

		public EventDetail EventDetail {
			get { return DeviceManager.Instance.CurrentEventDetail; }
		}

		public EventLocation EventLocation {
			get { return DeviceManager.Instance.CurrentEventLocation; }
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			// Only the row at position 2 reacts. Other taps are ignored, and the base handler is
			// not called.
			if (position == 2) {
				Activity.StartActivity (typeof(SetLocationActivity));
			}
		}
	}
}
