/*
 * Lets an organiser act on one date of an event, chosen by event type: Appointment and
 * Registration dates get marked as picked, and Subscription dates are switched between picked and
 * unpicked. The constructor supplies the event and the date. OnStart picks a list adapter from the
 * type and the date's Picked flag, and the menu's single save item follows the same rules.
 * Choosing that item runs SetDate, which sends the changed event through EventBL.SetEvent, stores
 * the result on DeviceManager and removes this fragment.
 */
using System;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Model;
using Zenriria.Core;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Android.Views;

namespace Zenriria
{
	public class EventSetFragment : BaseSherlockListFragment
	{
		public EventDetail EventDetail { get; set; }

		public EventDate EventDate { get; set; }
		
		public EventSetFragment (EventDetail eventDetail, EventDate eventDate)
		{
			this.EventDetail = eventDetail;
			this.EventDate = eventDate;
		}
		
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Indicate we will have menu items in the ActionBar
			this.HasOptionsMenu = true;
		}
		
		/// <summary>
		/// The save item is added only when there is something to do. Appointment and Registration
		/// dates that are already picked get no item. Subscription dates always get one, labelled
		/// close when picked and open when not. Any other type adds nothing.
		/// </summary>
		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);

			if (EventDetail.Type == Constants.EventTypes.Appointment && !EventDate.Picked) {
				MenuItemHelper.CreateSetFinalDateSave (menu, Resource.String.App_Save);
			} else if(EventDetail.Type == Constants.EventTypes.Registration && !EventDate.Picked) {
				MenuItemHelper.CreateSetFinalDateSave (menu, Resource.String.SetEvent_Attend);
			} else if(EventDetail.Type == Constants.EventTypes.Subscription) {
				int itemId = 0;

				if (EventDate.Picked) {
					itemId = Resource.String.SetEvent_Schedule_Close;
				} else {
					itemId = Resource.String.SetEvent_Schedule_Open;
				}

				MenuItemHelper.CreateSetFinalDateSave (menu, itemId);
			}
		}
		
		/// <summary>
		/// Returns true for every item, so any selection counts as handled even when its id is not
		/// the save item.
		/// </summary>
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if(MenuItemHelper.SetFinalDateMenuId == item.ItemId) {
				SetDate ();
			}

			return true;
		}
		
		/// <summary>
		/// The date is changed on the object returned by Clone, found there by matching Id, and
		/// that copy is what gets sent rather than the EventDetail property.
		/// </summary>
		public async void SetDate ()
		{
			EventBL eventBL = new EventBL ();
			EventDetail eventDetail = (EventDetail)EventDetail.Clone ();

			EventDate pickedDate = eventDetail.Dates.FirstOrDefault (date => date.Id == EventDate.Id);

			// The adapter type set by SetAdapter decides the new value. For Registration it
			// follows the Picked state the date had when the list was built. For the other types
			// the flag is simply inverted, e.g. a Subscription date with Picked true becomes
			// false.
			if (ListAdapter is EventSetRegistrationNotPickedAdapter) {
				pickedDate.Picked = true;
			} else if(ListAdapter is EventSetRegistrationPickedAdapter) {
				pickedDate.Picked = false;

				// Clear the list, otherwise the member will be deleted from availability list.
				pickedDate.Availabilities.Clear ();
			} else if (pickedDate.Picked) {
				pickedDate.Picked = false;
			} else {
				pickedDate.Picked = true;
			}

			// Master/Admin set event
			try {
				DeviceManager deviceManager = DeviceManager.Instance;

				deviceManager.CurrentEventDetail = await eventBL.SetEvent (eventDetail, "");

				// The toast reads the copy's new Picked value, so a Subscription date that just
				// became picked reports closing and one that became unpicked reports opening.
				// Appointment shows no toast here.
				if (EventDetail.Type == Constants.EventTypes.Registration) {
					ToastHelper.ShowScheduleDate (Activity, EventDetail, pickedDate);
				} else if (EventDetail.Type == Constants.EventTypes.Subscription) {
					if (pickedDate.Picked) {
						ToastHelper.ShowCloseDate (Activity, EventDetail, pickedDate);
					} else {
						ToastHelper.ShowOpenDate (Activity, EventDetail, pickedDate);
					}
				}

				// Remove fragment (select date)
				this.RemoveFragment ();
			} catch (ZenririaException dex) {
				// On failure the error is shown and the fragment stays open, so the user can try
				// again.
				new MessageBoxHelper (Activity).ExceptionDialog (dex);
			}
		}
		
		public override void OnStart ()
		{
			base.OnStart ();

			if (EventDetail.Type == Constants.EventTypes.Appointment) {
				AnalyticsHelper.TrackScreen (SherlockActivity, "Event set final");
			} else if (EventDetail.Type == Constants.EventTypes.Registration) {
				AnalyticsHelper.TrackScreen (SherlockActivity, "Event schedule");
			} else if (EventDetail.Type == Constants.EventTypes.Subscription) {
				AnalyticsHelper.TrackScreen (SherlockActivity, "Event close dates");
			}

			SetAdapter ();
		}

		public override void OnResume ()
		{
			base.OnResume ();

			if (EventDetail.Type == Constants.EventTypes.Appointment) {
				SetActivityTitle (SherlockActivity, Resource.String.App_Save, true, true);
			} else if (EventDetail.Type == Constants.EventTypes.Registration) {
				SetActivityTitle (SherlockActivity, Resource.String.SetEvent_Attend, true, true);
			} else if (EventDetail.Type == Constants.EventTypes.Subscription) {
				SetActivityTitle (SherlockActivity, Resource.String.SetEvent_Schedule_SetDate, true, true);
			}
		}
			
		private async void Refresh (IMenuItem item)
		{
			MenuItemHelper.StartRefresh (Activity, item);

			try {
				EventDetail = await new EventBL ().RefreshEvent (EventDetail);

				SetAdapter ();
			} catch (ZenririaException dex) {
				new MessageBoxHelper (Activity).ExceptionDialog (dex);
			}

			MenuItemHelper.StopRefresh (item);
		}
		
		/// <summary>
		/// For Registration the adapter depends on EventDate.Picked, and SetDate later reads that
		/// choice back through the adapter type. A type other than the three listed leaves
		/// ListAdapter unchanged.
		/// </summary>
		private void SetAdapter ()
		{
			if (EventDetail.Type == Constants.EventTypes.Appointment) {
				ListAdapter = new EventSetAppointmentAdapter (Activity, EventDetail, EventDate);
			} else if (EventDetail.Type == Constants.EventTypes.Registration) {
				if (EventDate.Picked) {
					ListAdapter = new EventSetRegistrationPickedAdapter (Activity, EventDetail, EventDate);
				} else {
					ListAdapter = new EventSetRegistrationNotPickedAdapter (Activity, EventDetail, EventDate);
				}
			} else if (EventDetail.Type == Constants.EventTypes.Subscription) {
				ListAdapter = new EventSetSubscriptionAdapter (Activity, EventDetail, EventDate);
			}
		}
	}
}
