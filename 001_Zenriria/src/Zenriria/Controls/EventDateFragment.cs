/*
 * Shows the detail list for the event date held in DeviceManager, choosing an adapter from the
 * event's type and whether the date is picked. A tap on the row at the adapter's
 * ChangeAvailabilityIndex opens the availability screen.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;
using Zenriria.Activities.Event;

using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;

namespace Zenriria
{
	public class EventDateFragment : BaseSherlockListFragment
	{
		// #############################
		// ### Events
		// #############################

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
		
		public override void OnStart()
		{
			base.OnStart ();

			AnalyticsHelper.TrackScreen(this.SherlockActivity, "Event date detail");
			
			// RegisterAttendance, Appointment and unpicked Planner dates share the event adapter,
			// picked Planner dates get the planned-registration adapter, and Subscription gets its
			// own; any other type leaves ListAdapter as it was.
			if (DeviceManager.Instance.CurrentEventDetail.Type == Constants.EventTypes.RegisterAttendance || DeviceManager.Instance.CurrentEventDetail.Type == Constants.EventTypes.Appointment
				|| (DeviceManager.Instance.CurrentEventDetail.Type == Constants.EventTypes.Planner && !DeviceManager.Instance.CurrentEventDate.Picked))
			{
				// The adapter is rebuilt on every start, so returning to the fragment shows the
				// current DeviceManager state.
				this.ListAdapter = new EventDateEventAdapter(this.Activity, DeviceManager.Instance.CurrentEventDetail, DeviceManager.Instance.CurrentEventDate);
			}
			else if (DeviceManager.Instance.CurrentEventDetail.Type == Constants.EventTypes.Planner && DeviceManager.Instance.CurrentEventDate.Picked)
			{
				this.ListAdapter = new EventDateRegistrationPlanned(this.Activity, DeviceManager.Instance.CurrentEventDetail, DeviceManager.Instance.CurrentEventDate);
			}
			else if(DeviceManager.Instance.CurrentEventDetail.Type == Constants.EventTypes.Subscription)
			{
				this.ListAdapter = new EventDateSubscriptionAdapter(this.Activity, DeviceManager.Instance.CurrentEventDetail, DeviceManager.Instance.CurrentEventDate);
			}
		}
		
		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			// Stays null for any adapter outside the three types, so the click is then ignored.
			int? changeAvailabilityIndex = null;
			
			if(this.ListAdapter is EventDateEventAdapter) {
				changeAvailabilityIndex = ((EventDateEventAdapter)(this.ListAdapter)).ChangeAvailabilityIndex;
			} else if(this.ListAdapter is EventDateRegistrationPlanned) {
				changeAvailabilityIndex = ((EventDateRegistrationPlanned)(this.ListAdapter)).ChangeAvailabilityIndex;
			} else if(this.ListAdapter is EventDateSubscriptionAdapter) {
				changeAvailabilityIndex = ((EventDateSubscriptionAdapter)(this.ListAdapter)).ChangeAvailabilityIndex;
			}
			
			if (changeAvailabilityIndex.HasValue)
			{
				// Clicks on any other row do nothing.
				if (position == changeAvailabilityIndex.Value) {
					this.Activity.StartActivity (typeof(SetAvailabilityActivity));
				}
			}
		}
		
		// #############################
		// ### Methods
		// #############################
		
		public override void OnResume()
		{
			base.OnResume();
			
			// Set title
			this.SherlockActivity.SetActivityTitle(Resource.String.planner_title, true);
		}
	}
}
