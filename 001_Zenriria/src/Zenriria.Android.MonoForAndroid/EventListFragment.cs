/*
 * Shows the signed-in user's event list and routes taps, menu actions and pending event keys to
 * the matching event or editor fragment. RefreshDataAsync is the single loading path: it fetches
 * the list only when forced, flagged through DeviceManager, or stale, then swaps in a new adapter.
 * OnStart either opens the event named by DeviceManager.Instance.EventKeys or refreshes the list.
 * Detail screens read the chosen event from DeviceManager.Instance.CurrentEventDetail and
 * CurrentListItemEvent, so those are set before each LoadFragment.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using Zenriria.Model;
using Zenriria.Core;
using Zenriria.BL;
using Zenriria.AL;

namespace Zenriria
{
	/// <summary>
	/// List fragment for events; its data and refresh time live in properties so they outlast view
	/// re-creation.
	/// </summary>
	[Activity (Label = "EventListActivity")]
	public class EventListFragment : BaseSherlockListFragment
	{
		public EventListAdapter EventListAdapter { get; set; }
		public EventList EventList { get; set; }
		/// <summary>
		/// Starts at DateTime.MinValue, so the first RefreshDataAsync call always fetches.
		/// </summary>
		public DateTime LastRefreshDate { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			LoggedInActivity parentActivity = Activity as LoggedInActivity;
			if (parentActivity != null)
			{
				// The tabs are shown only when the action bar is not already in tab navigation
				// mode.
				if (this.SherlockActivity.SupportActionBar.NavigationMode != ActionBarSherlock.App.ActionBar.NavigationModeTabs)
				{
					LoggedInActivity activity = Activity as LoggedInActivity;
					if (activity != null) activity.ShowTabs();
				}

				parentActivity.SetActivityTitle(parentActivity.GetTranslation(Resource.String.Events), false, true);
			}
			return base.OnCreateView(inflater, container, savedInstanceState);
		}
		

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Without this flag, OnCreateOptionsMenu and OnOptionsItemSelected are not called for
			// this fragment.
			HasOptionsMenu = true;

			// The fragment instance is kept across configuration changes, so EventList, the
			// adapter and LastRefreshDate are not reloaded on rotation.
			RetainInstance = true;
		}

		

		public override void OnCreateOptionsMenu(Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater) {
			MenuItemHelper.CreateRefresh(menu);
			MenuItemHelper.CreateNewEvent(menu);
		}

		public override bool OnOptionsItemSelected(Xamarin.ActionbarSherlockBinding.Views.IMenuItem item) {
			// While TalmetiaOverride reports an alert is needed, every menu item only shows that
			// alert and is reported as handled.
			if (TalmetiaOverride.NeedToShowAlert()) {
				TalmetiaOverride.ShowAlert(this.Activity);
				return true;
			}
			// Item id 10 runs Refresh and id 40 runs CreateNewEvent; any other id returns false so
			// the host can handle it.
			if (item.ItemId == 10) {
				Refresh(item);
				return true;
			}
			if (item.ItemId == 40) {
				CreateNewEvent();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a blank event with default status, category, type and one-hour duration, owned by
		/// the current account, and opens the editor on it.
		/// </summary>
		public async void CreateNewEvent() {
			try {
			var accountBL = new AccountBL ();
			var account = await accountBL.GetAccount ();

			EventDetail eventDetail = null;

			eventDetail = new EventDetail ();
			eventDetail.Status = Zenriria.Core.Constants.EventStatus.FinishedEditing;
			eventDetail.Category = "Event";
			eventDetail.OptionSendNotifications = true;
			eventDetail.Type = Zenriria.Core.Constants.EventTypes.Event;
			eventDetail.EventDuration = Zenriria.Core.Enumeration.EventDuration.Hour;
			eventDetail.Organizer = new EventOrganizer();
			eventDetail.Organizer.Name = account.Name;
			eventDetail.Organizer.Emailaddress = account.MainEmailAddress;
			// The organizer is also added as a participant with IsOrganizer set, so the
			// participant list includes the account itself.
			eventDetail.Participants.Add(new Participant()
				{ 
					IsOrganizer = true,
					Emailaddress = account.MainEmailAddress,
					Name = account.Name
				});

			//API levels below 11 do not support nested fragments, so they get the single-page editor.
			if ((int)Android.OS.Build.VERSION.SdkInt < 11) {
				var eventEdit = new EventEditFragmentNew ();
				eventEdit.EventDetail = eventDetail;
				eventEdit.Account = account;
				this.LoadFragment (eventEdit, FragmentHelper.EventEditFragmentTag);
			} else {
				var eventEdit = new EventEditStepGeneral ();
				eventEdit.EventDetail = eventDetail;
				eventEdit.Account = account;
				// Static flag read by the step editors; false marks this as a new event rather
				// than an edit.
				EventEditStepBase.IsEditingExistingEvent = false;
				this.LoadFragment (eventEdit, FragmentHelper.EventEditFragmentTag);
			}
			if (TalmetiaOverride.NeedToShowAlert()) {
				TalmetiaOverride.ShowAlert(this.Activity);
			}
			} catch (ZenririaException ex) {
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
		}

		/// <summary>
		/// Runs a forced refresh with the menu item's refresh indicator, then confirms it with a
		/// toast.
		/// </summary>
		public async void Refresh(Xamarin.ActionbarSherlockBinding.Views.IMenuItem item) {		
			try
			{
				MenuItemHelper.StartRefresh(this.Activity, item);

				await RefreshDataAsync(true);

				ToastHelper.ShowEventlistRefreshed(this.Activity);

				MenuItemHelper.StopRefresh(item);
			}
			catch(ZenririaException ex) {
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);

			}

		}

		/// <summary>
		/// Example: last fetch 3 minutes ago and no flag gives no fetch unless forceRequest is
		/// true; 6 minutes ago always fetches.
		/// </summary>
		public async Task<bool> RefreshDataAsync(bool forceRequest = false)
		{
			var eventListBL = new EventListBL();

			if (DeviceManager.Instance.RefreshEventList ||
			    forceRequest ||
			    DateTime.Now > LastRefreshDate.AddMinutes (5)) {
				// Exceptions from GetEventList propagate to the caller; the method only ever
				// returns true.
				EventList = await eventListBL.GetEventList ();
				LastRefreshDate = DateTime.Now;

                EventListAdapter = new EventListAdapter(EventList, (Activity)this.Activity);
				// The adapter is assigned through RunOnUiThread so the list view is changed on the
				// UI thread.
				this.Activity.RunOnUiThread(delegate
				{
					this.ListAdapter = EventListAdapter;					
				});
				// Clears the one-shot request flag so the next call falls back to the five-minute
				// rule.
				DeviceManager.Instance.RefreshEventList = false;

				try
				{
					// Failures while loading occurrences are caught here and do not stop the list
					// refresh.
					await ZenririaOccurrencesHelper.Instance.GetOccurrences();
				}
				catch (Exception)
				{
				}
			}

			return true;
		}

		public override async void OnStart() {
			base.OnStart ();

            AnalyticsHelper.TrackScreen(this.SherlockActivity, "Events");

			// EventKeys set means a specific event must be opened instead of just showing the
			// list.
			if (DeviceManager.Instance.EventKeys != null) {
				try {
					//Because of refresh, a new activity is started without Eventdetail
					//Therefore, get EventDetail
					var eventBL = new EventBL ();
					if (DeviceManager.Instance.Categories == null) {
						var result = await CategoryHelper.Instance.GetCategories (ScreenHelper.GetDensity (this.Activity)); 

						// If categories could not be loaded, the pending event is dropped and the
						// plain list is shown; this return skips the alert check below.
						if (result == false) {
							DeviceManager.Instance.EventKeys = null;
							await RefreshDataAsync ();
							return;
						}
					}
					DeviceManager.Instance.CurrentEventDetail = await eventBL.GetEvent (DeviceManager.Instance.EventKeys);
					DeviceManager.Instance.CurrentListItemEvent = new EventListItem ();
					// Builds a list item holding only the organizer and participant keys, matching
					// what the event screens read from CurrentListItemEvent.
					DeviceManager.Instance.CurrentListItemEvent.OrganizerKey = DeviceManager.Instance.CurrentEventDetail.Organizer.OrganizerKey;
					DeviceManager.Instance.CurrentListItemEvent.ParticipantKey = DeviceManager.Instance.CurrentEventDetail.Participant.Key;

                    if (DeviceManager.Instance.CurrentEventDetail.Status == Zenriria.Core.Constants.EventStatus.Completed &&
                        DeviceManager.Instance.CurrentEventDetail.Type == Zenriria.Core.Constants.EventTypes.Event)
                    {
						this.LoadFragment (new EventCompletedFragment(), FragmentHelper.EventFragmentTag);
                    }
                    else
                    {
                        this.LoadFragment(new EventFragment(), FragmentHelper.EventFragmentTag);
                    }
                } catch (ZenririaException ex) {
					new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
					this.RefreshDataAsync ();
				}
				// Cleared on both success and failure so the same event is not reopened on the
				// next OnStart.
				DeviceManager.Instance.EventKeys = null;

				if (TalmetiaOverride.NeedToShowAlert()) {
					TalmetiaOverride.ShowAlert(this.Activity);
				}
				return;
			}

			await RefreshDataAsync ();
			if (TalmetiaOverride.NeedToShowAlert()) {
				TalmetiaOverride.ShowAlert(this.Activity);
			}
		}

		public override void OnResume ()
		{
			base.OnResume ();
			LoggedInActivity activity = Activity as LoggedInActivity;
			if (activity == null) return;

			// Restores tab navigation when returning from a screen that changed it, only when
			// hosted by LoggedInActivity.
			if (this.SherlockActivity.SupportActionBar.NavigationMode != ActionBarSherlock.App.ActionBar.NavigationModeTabs)
			{
			    activity.ShowTabs();
			}
		}

		public override void OnPause ()
		{
			base.OnPause ();
		}

		public async override void OnListItemClick(ListView l, View v, int position, long id)
		{
			base.OnListItemClick (l, v, position, id);
			// ShowHiddenInvitationsField is the row position of the reveal entry; its first tap
			// shows hidden invitations and redraws instead of opening an event.
			if (EventListAdapter.ShowHiddenInvitationsField != null) {
				if (EventListAdapter.ShowHiddenInvitationsField == position) {
					if (!EventListAdapter.ShowHiddenInvitations) {
						EventListAdapter.ShowHiddenInvitations = true;
						EventListAdapter.NotifyDataSetChanged ();
						return;
					}
				}
			}
			// Rows that are not EventListItem, such as that entry once invitations are visible,
			// are ignored.
			var item = EventListAdapter[position] as EventListItem;
			if (item == null) return;

			DeviceManager.Instance.CurrentListItemEvent = item;

			try {
				EventBL eventBL = new EventBL ();
				DeviceManager.Instance.CurrentEventDetail = await eventBL.GetEvent (DeviceManager.Instance.CurrentListItemEvent);

				// Concept status is read from the list item, while the completed check below uses
				// the fetched detail.
				if (item.Status == Zenriria.Core.Constants.EventStatus.Concept) {
					var accountBL = new AccountBL ();
					var account = await accountBL.GetAccount ();

					var fragment = new EventEditStepSummary ();
					fragment.EventDetail = DeviceManager.Instance.CurrentEventDetail;
					fragment.Account = account;
					// Both static flags tell the step editors this is an existing concept, opened
					// at the summary step.
					EventEditStepBase.IsEditingExistingEvent = true;
                    EventEditStepBase.IsEditingConcept = true;

					this.LoadFragment (fragment, FragmentHelper.EventFragmentTag);
			    }
                else if (DeviceManager.Instance.CurrentEventDetail.Status == Zenriria.Core.Constants.EventStatus.Completed &&
                         DeviceManager.Instance.CurrentEventDetail.Type == Zenriria.Core.Constants.EventTypes.Event)
                {
					this.LoadFragment (new EventCompletedFragment(), FragmentHelper.EventFragmentTag); 
				}
                else
                {
					this.LoadFragment(new EventFragment(), FragmentHelper.EventFragmentTag);
				}

			} catch (ZenririaException ex) {
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
		}

		public override void OnStop ()
		{
			base.OnStop ();
		}

	}
}
