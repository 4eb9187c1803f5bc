using System;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Views;
using Zenriria.AL;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Xamarin.ActionbarSherlockBinding.Graphics.Drawable;
using DDay.iCal.Serialization.iCalendar;
using Zenriria.BL;
using DDay.iCal;
using DDay.iCal.DataTypes;
using Zenriria.Model;
using Zenriria.Core;

namespace Zenriria
{
	public class EventAppointmentSetFragment : BaseSherlockListFragment
	{
		// General
		public EventDetail EventDetail { get; set; }

		// Adapters
		public AppointmentSetDateAdapter AppointmentSetDateAdapter { get; set; }
		
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Indicate we will have menu items in the ActionBar
			this.HasOptionsMenu = true;
		}

		public override void OnStart ()
		{
			base.OnStart ();

			AnalyticsHelper.TrackScreen (SherlockActivity, "Event set final");
			ListAdapter = new AppointmentSetDateAdapter (SherlockActivity, EventDetail);
		}

		/// <summary>
		/// Called when the fragment is first attached to its activity and needs to
		/// create its option menu. This method is called once after the fragment
		/// instance is created and attached to its activity. This method may be
		/// called more than once if the fragment is retained.
		/// </summary>
		/// <param name="menu">Menu.</param>
		/// <param name="inflater">Inflater.</param>
		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);

			MenuItemHelper.CreateSetFinalDateSave (menu, Resource.String.App_Save);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId) {
			case MenuItemHelper.SetFinalDateMenuId:
				SetFinalDateAndLocation ();
				break;
			}
			return true;
		}

		/// <summary>
		/// Resets the event detail.
		/// Set all dates (and locations) not picked.
		/// </summary>
		public void ResetEventDetail ()
		{
			foreach (EventDate date in EventDetail.Dates) {
				date.Picked = false;
			}

			foreach (EventLocation location in EventDetail.Locations) {
				location.Picked = false;
			}
		}

		/// <summary>
		/// Sets the final date and location.
		/// </summary>
		public async void SetFinalDateAndLocation ()
		{
			// Reset EventDetail and locations
			// Set dates and locations to false
			ResetEventDetail ();

			EventLocation selectedLocation = null;

			EventDate selectedDate = EventDetail.Dates.FirstOrDefault (item => item.SetFinalDateSelected == true);

			// Check if date and location are selected
			if (null != selectedDate) {
				selectedDate.Picked = true;
			}

			// Do we have more than one location
			if (EventDetail.Locations.Count > 1) {
				selectedLocation = EventDetail.Locations.FirstOrDefault (item => item.SetFinalLocationSelected == true);

				// Check if date and location are selected
				if (null != selectedLocation) {
					selectedLocation.Picked = true;
				}
			}

			// Master/Admin set event
			try {
				EventBL eventBL = new EventBL ();
				DeviceManager deviceManager = DeviceManager.Instance;

				deviceManager.CurrentEventDetail = await eventBL.SetEvent (EventDetail, "");

				ToastHelper.ShowSetFinalDate (Activity, EventDetail, selectedDate, selectedLocation);

				// Remove "Select Fragment" we can't go back because finalized event can't be modified
				this.RemoveFragment ();

				// Remove "Appointment set final Fragment" we can't go back because finalized event can't be modified
				this.RemoveFragment ();

				// Load "Event completed Fragment" instead of "Event details Fragment" so the user can easily go to overview
				this.LoadFragment (new EventCompletedFragment (), FragmentHelper.EventFragmentTag);

				// Refresh dashboard
				DeviceManager.Instance.RefreshEventList = true;
			} catch (ZenririaException dex) {
				new MessageBoxHelper (SherlockActivity).ExceptionDialog (dex);
			}
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			base.OnListItemClick (l, v, position, id);
		}

		public void SetAdapter ()
		{
			AppointmentSetDateAdapter = new AppointmentSetDateAdapter (SherlockActivity, EventDetail);
			ListAdapter = AppointmentSetDateAdapter;
		}
	}
}
