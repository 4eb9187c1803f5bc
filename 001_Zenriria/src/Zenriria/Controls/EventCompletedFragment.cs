/*
 * Shows a completed event's details as a list backed by the shared current event detail on
 * DeviceManager. OnStart builds the adapter from that detail, OnResume removes the fragment when
 * the event is not completed, and the refresh menu item reloads the event and rebuilds the
 * adapter. Row clicks are routed by row indexes the adapter exposes, opening the full event,
 * availability, or the comment editor.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Content;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;
using Zenriria.Activities.Event;

using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;

namespace Zenriria
{
	public class EventCompletedFragment : BaseSherlockListFragment
	{
		public EventCompletedAdapter EventCompletedAdapter {
			get;
			set;
		}

		// #############################
		// ### Events
		// #############################

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
		
		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);
			
			MenuItemHelper.CreateRefresh(menu);
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			// Every item reports as handled, including ones other than refresh.
			if(item.ItemId == MenuItemHelper.RefreshID) {
				this.Refresh(item);
			}
			
			return true;
		}
		
		// #############################
		// ### Methods
		// #############################
		
		public EventDetail EventDetail {
			// The detail lives on the DeviceManager singleton, so setting it here also changes
			// what other code reading CurrentEventDetail sees.
			get {
				return DeviceManager.Instance.CurrentEventDetail;
			}
			set {
				DeviceManager.Instance.CurrentEventDetail = value;
			}
		}
		
		public async void Refresh(IMenuItem item)
		{
			MenuItemHelper.StartRefresh(this.Activity, item);
			
			try
			{
				// Reloads the event behind the currently selected list item, then rebuilds the
				// adapter from the fresh detail.
				this.EventDetail = await new EventBL().GetEvent(DeviceManager.Instance.CurrentListItemEvent);
				
				this.EventCompletedAdapter = new EventCompletedAdapter(this.Activity, this.EventDetail);
				this.ListAdapter = this.EventCompletedAdapter;
				BaseAdapter adapter = this.ListAdapter as BaseAdapter;
				if (adapter != null)
					adapter.NotifyDataSetChanged();
			}
			catch (ZenririaException ex)
			{
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
			
			// Reached after success and after a ZenririaException, so the refresh indicator stops
			// in both cases.
			MenuItemHelper.StopRefresh(item);
		}
		
		// #############################
		// ### Methods
		// #############################
		
		public override void OnResume()
		{
			base.OnResume();
			
			// Remove detail if event is not completed
			if(this.EventDetail.Status != Constants.EventStatus.Completed) {
				this.RemoveFragment();
			}
			
			// Set title
			this.SherlockActivity.SetActivityTitle(Resource.String.general_event, true);
		}
		
		public override void OnStart()
		{
			base.OnStart ();
			
			AnalyticsHelper.TrackScreen(this.SherlockActivity, "Event completed detail");
			
			// Builds the list from whatever detail is current at start, so a detail replaced
			// elsewhere appears when the fragment starts again.
			this.EventCompletedAdapter = new EventCompletedAdapter(this.Activity, this.EventDetail);
			this.ListAdapter = this.EventCompletedAdapter;
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			base.OnListItemClick (l, v, position, id);
			
			// Rows are checked in order against show-full, availability, the comment range, then
			// new comment; the first match wins.
			if (this.EventCompletedAdapter.ShowFullIndex == position) {
				this.LoadFragment(new EventFragment(), FragmentHelper.EventFragmentTag);
			} else if (this.EventCompletedAdapter.AvailabilityIndex.HasValue && this.EventCompletedAdapter.AvailabilityIndex.Value == position) {
				this.Activity.StartActivity (typeof(SetAvailabilityActivity));
			} else if (this.EventCompletedAdapter.StartCommentIndex.HasValue && this.EventCompletedAdapter.EndCommentIndex.HasValue &&
			          (position >= this.EventCompletedAdapter.StartCommentIndex.Value && position <= this.EventCompletedAdapter.EndCommentIndex.Value)) {
				
				// Turns the row into an index into Messages: with StartCommentIndex 4 and
				// EndCommentIndex 6, position 5 gives place 1, the second message.
				int place = position - this.EventCompletedAdapter.StartCommentIndex.Value;
				EventMessage eventMessage = this.EventDetail.Messages.ElementAt(place);
				
				// Both branches open the editor only for messages written by the current
				// participant; other rows are ignored.
				if(!string.IsNullOrEmpty(this.EventDetail.Organizer.OrganizerKey))
				{
					// Organizer
					if(eventMessage.Participant.Id == this.EventDetail.Participant.Id) {
						this.EditEventMessage(eventMessage);
					}
				} else {
					// Participant
					if(eventMessage.Participant.Id == this.EventDetail.Participant.Id) {
						this.EditEventMessage(eventMessage);
					}
				}
			}
			else if (this.EventCompletedAdapter.NewCommentIndex.HasValue) {
				if (position == this.EventCompletedAdapter.NewCommentIndex.Value) {
					EventEditMessageFragment fragment = new EventEditMessageFragment();
					// Gives the editor a fresh, empty EventMessage instead of an existing one.
					fragment.SetEventMessage(new EventMessage());
					this.LoadFragment(fragment, FragmentHelper.EventFragmentTag);
				}
			}
		}
		
		// #############################
		// ### Functions
		// #############################
		
		public void EditEventMessage(EventMessage eventMessage)
		{
			// Opens the editor on an existing message under the same fragment tag as the event
			// screens.
			EventEditMessageFragment fragment = new EventEditMessageFragment();
			fragment.SetEventMessage(eventMessage);
			this.LoadFragment(fragment, FragmentHelper.EventFragmentTag);
		}
	}
}
