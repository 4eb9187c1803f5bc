/*
 * Lists the dates of an event so an organiser can pick one and open EventSetFragment for it. The
 * list is rebuilt from EventDetail on every OnStart. It is also rebuilt after a refresh from the
 * action bar, which fetches the event again through EventBL.RefreshEvent and replaces EventDetail.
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
using Zenriria.AL.Resources;

namespace Zenriria
{
	public class EventSetSelectDateFragment : BaseSherlockListFragment
	{
		// Adapter
		public EventSetSelectDateAdapter EventSetSelectDateAdapter { get; set; }
		
		// General
		public EventDetail EventDetail { get; set; }

		/// <summary>
		/// The options menu is enabled in the constructor, so it is already set before OnCreate
		/// runs.
		/// </summary>
		public EventSetSelectDateFragment ()
		{
			this.HasOptionsMenu = true;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);

			MenuItemHelper.CreateRefresh (menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if(MenuItemHelper.RefreshMenuId == item.ItemId) {
				Refresh (item);
			}

			return true;
		}
		
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}
		
		public override void OnStart ()
		{
			base.OnStart ();

			AnalyticsHelper.TrackScreen (SherlockActivity, "Event set final select date");

			SetAdapter ();
		}

		public override void OnResume ()
		{
			base.OnResume ();

			if (EventDetail.Type == Constants.EventTypes.Appointment) {
				SetActivityTitle (SherlockActivity, Resource.String.SetEvent_Select, true, true);
			} else if (EventDetail.Type == Constants.EventTypes.Registration) {
				SetActivityTitle (SherlockActivity, Resource.String.SetEvent_Attend, true, true);
			} else if (EventDetail.Type == Constants.EventTypes.Subscription) {
				SetActivityTitle (SherlockActivity, Resource.String.SetEvent_Schedule_Select, true, true);
			}
		}

		/// <summary>
		/// StopRefresh runs after the try block, so the indicator stops whether the fetch succeeds
		/// or fails with a ZenririaException. On failure the previous EventDetail and list stay.
		/// </summary>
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

		private void SetAdapter()
		{
			EventSetSelectDateAdapter = new EventSetSelectDateAdapter (SherlockActivity, EventDetail);
			ListAdapter = EventSetSelectDateAdapter;
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			base.OnListItemClick (l, v, position, id);

			// Dates start at the third list row, so the click position is shifted by two: position
			// 2 maps to the first date and position 5 to the fourth.
			int eventDateIndex = position - 2;

			EventDate eventDate = EventDetail.Dates.ElementAt (eventDateIndex);

			// Registration dates that are already picked cannot be opened again, so a tap on them
			// does nothing.
			if(EventDetail.Type == Constants.EventTypes.Registration && eventDate.Picked) {
				return;
			}

			this.LoadFragment (new EventSetFragment (EventDetail, eventDate), FragmentHelper.EventFragmentTag);
		}
	}
}
