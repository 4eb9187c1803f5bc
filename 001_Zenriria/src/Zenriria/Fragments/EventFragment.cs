/*
 * Shows the details of one event as a list with an action-bar menu, and sends the user on to the
 * screens that edit, share, cancel, archive or delete it. The event lives in
 * DeviceManager.Instance.CurrentEventDetail, which is shared with other screens. OnResume starts
 * RefreshData, which loads the event and rebuilds the header and the EventAdapter. OnListItemClick
 * maps tapped rows onto the adapter's index ranges, and the menu items route through
 * OnOptionsItemSelected. The FirstTime and HasBeenSaved flags decide whether OnResume clears and
 * rebuilds the adapter straight away.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Xamarin.ActionbarSherlockBinding.Views;
using Xamarin.ActionbarSherlockBinding.App;

using IMenu = Xamarin.ActionbarSherlockBinding.Views.IMenu;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using MenuInflater = Xamarin.ActionbarSherlockBinding.Views.MenuInflater;

using Zenriria.AL;
using Zenriria.BL;
using Zenriria.BL.ServiceModel;
using Zenriria.Model;
using Zenriria.Core;
using Zenriria.Core.Enumeration;

using Zenriria.Activities.Event;

namespace Zenriria
{
	public class EventFragment : BaseSherlockListFragment
	{
		#region variables
		/// <summary>
		/// Rebuilt by RefreshData and OnResume; OnListItemClick reads its index properties to
		/// decide which row was tapped.
		/// </summary>
		protected EventAdapter EventAdapter { get; set; }
		/// <summary>
		/// Set in OnCreate and cleared by SetAvailability, so returning from an availability
		/// activity skips the immediate adapter rebuild in OnResume.
		/// </summary>
		bool FirstTime { get; set; }
		bool OnStartupGetEvent { get; set; }
		bool IsStartup { get; set; }
		/// <summary>
		/// Kept so the current header can be removed before a new one is added, which stops two
		/// headers stacking up.
		/// </summary>
		protected HeaderView HeaderView { get; set; }
		#endregion

		#region constructor
		public EventFragment()
		{
			this.OnStartupGetEvent = true;
			this.IsStartup = false;
		}
		#endregion

		#region lifecycle
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Without this flag OnCreateOptionsMenu is never called, and the refresh and event
			// actions would not appear.
			this.HasOptionsMenu = true;
			this.FirstTime = true;
		}

		/// <summary>
		/// Reads and writes the shared DeviceManager singleton, so assigning here also changes the
		/// event that other screens see and that code in this class reads directly through
		/// CurrentEventDetail.
		/// </summary>
		public EventDetail EventDetail {
			get { return DeviceManager.Instance.CurrentEventDetail; }
			set { DeviceManager.Instance.CurrentEventDetail = value; }
		}

		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			// Always show reload/refresh button.
			MenuItemHelper.CreateRefresh(menu);

			// Only when the eventKey is filled in, else it is a archived event
			if (!string.IsNullOrEmpty(DeviceManager.Instance.CurrentEventDetail.Organizer.OrganizerKey))
			{
				// Each optional action is added only when its permission flag on the event is set;
				// the delete item is added for every event that has an organizer key.
				if (this.EventDetail.CanSetDate)
				{
					MenuItemHelper.CreateSetFinalDate(menu, this.EventDetail);
				}
				if (this.EventDetail.CanSendMessageToParticipants)
				{
					MenuItemHelper.ExtraEventMessage(menu);
				}
				if (this.EventDetail.CanEditEvent)
				{
					MenuItemHelper.EditEvent(menu);
				}
				if (this.EventDetail.CanCancelEvent)
				{
					MenuItemHelper.CancelEvent(menu);
				}
				if (this.EventDetail.CanShare)
				{
					MenuItemHelper.CreateShare(menu);
				}

				MenuItemHelper.DeleteEvent(menu);
			}
			else
			{
				MenuItemHelper.ArchiveEvent(menu);
			}
		}

		/// <summary>
		/// Returns true for the ids it handles so the selection is consumed; any other id returns
		/// false and goes on to other handlers.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.menu_refresh:
					this.Refresh(item);
					return true;
				case Resource.Id.menu_cancel:
					this.CancelEvent();
					return true;
				case Resource.Id.menu_edit:
					this.EditEvent();
					return true;
				case Resource.Id.menu_delete:
					this.DeleteEvent();
					return true;
				case Resource.Id.menu_setfinaldate:
					this.SetFinalDate();
					return true;
				case Resource.Id.menu_extramessage:
					this.ExtraMessage();
					return true;
				case Resource.Id.menu_share:
					this.ShareEvent();
					return true;
				case Resource.Id.menu_archive:
					this.ArchiveEvent();
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Only a ZenririaException is caught and shown in a dialog; other exceptions propagate.
		/// The result is false whether or not archiving succeeded.
		/// </summary>
		public bool ArchiveEvent()
		{
			try
			{
				var eventBl = new EventBL();
				eventBl.ArchiveEvent(this.EventDetail);

				// Toast
				ToastHelper.ShowEventArchived(this.Activity);

				// Refresh list
				DeviceManager.Instance.RefreshEventList = true;
			}
			catch (ZenririaException e)
			{
				new MessageBoxHelper(this.Activity).ExceptionDialog(e);
			}

			return false;
		}

		/// <summary>
		/// The registration link is created only when missing, and the result is written back
		/// through the shared EventDetail so later shares reuse it. Any exception ends the method
		/// without opening the share screen.
		/// </summary>
		public async void ShareEvent()
		{
			try
			{
				// Set PublicToken
				if (string.IsNullOrEmpty(this.EventDetail.OpenRegistrationLink))
				{
					this.EventDetail = await new EventBL().SetOpenRegistration(this.EventDetail);
				}

				var frag = new ShareEventFragment(true) { EventDetail = this.EventDetail };
				this.LoadFragment(frag, FragmentHelper.EventFragmentTag);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The refresh indicator stays on the menu item for the whole of RefreshData, and the toast
		/// is shown only after the reload finishes.
		/// </summary>
		public async void Refresh(IMenuItem item)
		{
			// Start refresh
			MenuItemHelper.StartRefresh(this.Activity, item);

			await this.RefreshData(true);

			// Stop refresh
			MenuItemHelper.StopRefresh(item);

			// Toast
			ToastHelper.ShowEventRefreshed(this.Activity);
		}

		/// <summary>
		/// RefreshData is started without being awaited, so the title and adapter steps below use
		/// the event already held in DeviceManager; the reload replaces the adapter when it
		/// completes.
		/// </summary>
		public async override void OnResume()
		{
			base.OnResume();

			// RefreshData
			this.RefreshData();

			// Set show buttons off, when is a new action event.
			DeviceManager.Instance.ShowAllMenuButtons = false;

			if (DeviceManager.Instance.CurrentEventDetail.Type == Constants.EventTypes.Appointment)
			{
				this.SherlockActivity.SetActivityTitle(Resource.String.NewAppointmentTitle, true, true);
			}
			else
			{
				this.SherlockActivity.SetActivityTitle(EventHelper.GetEventTypeTranslation(this.Activity, DeviceManager.Instance.CurrentEventDetail.Type), true, true);
			}

			// The adapter is cleared first because SetListViewHeader does nothing while an adapter
			// is attached; the header is therefore added before the new adapter is set.
			if (this.FirstTime && !DeviceManager.Instance.HasBeenSaved)
			{
				try
				{
					this.ListAdapter = null;
					this.SetListViewHeader();
				}
				catch (Exception)
				{ }

				this.EventAdapter = new EventAdapter(this.Activity, this.EventDetail);
				this.ListAdapter = this.EventAdapter;
			}
			else
			{
				// When the event was just saved, the flag is consumed here so that a later resume
				// takes the rebuild path again.
				DeviceManager.Instance.HasBeenSaved = false;
			}
		}

		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, the first branch runs when the user is a
		/// non-organizer without availability, or when HasBeenSaved is false. Inside it, a header
		/// is added only when HasParticipantSetAvailability is exactly false (null does not match)
		/// and availability is editable. Example: an organizer with HasBeenSaved true takes the
		/// else branch and loses any existing header.
		/// </summary>
		public void SetListViewHeader()
		{
			// Only set the header when the adapter is not set yet
			if (this.ListAdapter != null)
			{
				return;
			}

			if (!this.EventDetail.IsOrganizer && this.EventDetail.HasParticipantSetAvailability == false || DeviceManager.Instance.HasBeenSaved == false) // Not set yet
			{
				if (this.EventDetail.HasParticipantSetAvailability == false && this.EventDetail.CanEditAvailability)  // Event is not cannceled and the participant has no locations selected
				{
					// Remove, when availability is still there
					if (this.HeaderView != null)
					{
						this.ListView.RemoveHeaderView(this.HeaderView);
						this.HeaderView = null;
					}

					this.HeaderView = new HeaderView(this.Activity, this.EventDetail);
					this.ListView.AddHeaderView(this.HeaderView);
				}
			}
			else
			{
				// Remove, participant has no locations selected
				if (this.HeaderView != null)
				{
					this.ListView.RemoveHeaderView(this.HeaderView);
					this.HeaderView = null;
				}
			}
		}

		public override void OnStart()
		{
			base.OnStart();

			// Analytics
			this.SherlockActivity.TrackScreen("Event detail");

			// Tabs are hidden only when the host activity is a LoggedInActivity; any other host
			// keeps them.
			var activity = Activity as LoggedInActivity;

			// Hide the tabs
			if (activity == null)
			{
				return;
			}

			activity.HideTabs();
		}
		#endregion

		/// <summary>
		/// Loads the event for CurrentListItemEvent into shared state, then rebuilds the header and
		/// adapter. Once an adapter is attached, SetListViewHeader returns early, so the header
		/// does not change on later refreshes. The result is true even when a ZenririaException was
		/// shown.
		/// </summary>
		public async Task<bool> RefreshData(bool userRefresh = false)
		{
			try
			{
				this.EventDetail = await new EventBL().GetEvent(DeviceManager.Instance.CurrentListItemEvent);

				// Set List items
				this.SetListViewHeader();
				this.EventAdapter = new EventAdapter(this.Activity, this.EventDetail);
				this.ListAdapter = this.EventAdapter;

				// Refresh the screen
				var baseAdapter = this.ListAdapter as BaseAdapter;

				if (baseAdapter != null)
				{
					baseAdapter.NotifyDataSetChanged();
				}
			}
			catch (ZenririaException e)
			{
				new MessageBoxHelper(this.Activity).ExceptionDialog(e);
			}

			return true;
		}

		#region events

		public override void OnListItemClick(ListView l, View v, int position, long id)
		{
			// The position from ListView counts header rows. Adding one and subtracting
			// HeaderViewsCount shifts it onto the adapter's index scale; for example, with one
			// header, row 3 becomes 3. Each check below returns on its first match, so their order
			// decides which range wins.
			position++;
			position = position - l.HeaderViewsCount;

			// Change availability
			if (EventAdapter.ChangeAvailabilityIndex.HasValue && position == EventAdapter.ChangeAvailabilityIndex)
			{
				this.SetAvailability(EditAvailability.EventWide);

				return;
			}

			// Locationspecific header
			if (EventAdapter.SetLocationIndex.HasValue && position == EventAdapter.SetLocationIndex)
			{
				// Cannot select specific or all locations
				if (this.EventDetail.HasParticipantSetAvailability.HasValue && this.EventDetail.HasParticipantSetAvailability.Value == false)
				{
					this.SetAvailability(EditAvailability.EventWide);
				}
				else
				{
					this.SetAvailability(EditAvailability.LocationWide);
				}

				return;
			}

			// Location index
			if (EventAdapter.LocationStartIndex.HasValue && EventAdapter.LocationEndIndex.HasValue && position >= EventAdapter.LocationStartIndex && position <= EventAdapter.LocationEndIndex)
			{
				// The location is picked by its offset from LocationStartIndex; for example, with
				// a start of 5, position 7 selects the third location.
				DeviceManager.Instance.CurrentEventLocation = DeviceManager.Instance.CurrentEventDetail.Locations.ElementAt(position - EventAdapter.LocationStartIndex.Value);

				this.LoadFragment(new LocationDetailFragment(), FragmentHelper.EventFragmentTag);

				return;
			}

			// Date index
			if (position >= EventAdapter.StartDateIndex && position <= EventAdapter.EndDateIndex)
			{
				// Same offset scheme as locations; for example, with StartDateIndex 10, position
				// 10 selects the first date.
				DeviceManager.Instance.CurrentEventDate = this.EventDetail.Dates.ElementAt(position - EventAdapter.StartDateIndex);
				this.LoadFragment(new EventDateFragment(), FragmentHelper.EventFragmentTag);

				return;
			}

			// Add message header
			if (position == EventAdapter.AddMessageIndex)
			{
				var frag = new EventEditMessageFragment();
				frag.SetEventMessage(new EventMessage());
				this.LoadFragment(frag, FragmentHelper.EventFragmentTag);
				return;
			}
			// Message index
			if (position >= EventAdapter.StartMessageIndex && position <= EventAdapter.EndMessageIndex)
			{
				if (EventAdapter.StartMessageIndex != null)
				{
					// A message opens for editing only when its participant id matches the current
					// participant's; a tap on any other message does nothing, but still returns.
					var eventMessage = this.EventDetail.Messages.ElementAt(position - EventAdapter.StartMessageIndex.Value);

					// Only participants can edit their own messages
					if (string.IsNullOrEmpty(this.EventDetail.Organizer.OrganizerKey))
					{
						if (eventMessage.Participant.Id == this.EventDetail.Participant.Id)
						{
							this.EditEventMessage(eventMessage);
						}
					}
					else
					{
						if (eventMessage.Participant.Id == this.EventDetail.Participant.Id)
						{
							this.EditEventMessage(eventMessage);
						}
					}

					return;
				}
			}

			// Tapping the date or location header toggles that section's sort order.
			if (position == EventAdapter.DateHeaderIndex)
			{
				this.SortDates();
			}
			else if (EventAdapter.LocationHeaderIndex != null && position == EventAdapter.LocationHeaderIndex)
			{
				this.SortLocations();
			}
		}

		/// <summary>
		/// Any value other than Date, including ReverseDate, switches to Date; the adapter then
		/// rebuilds its date rows.
		/// </summary>
		private void SortDates()
		{
			// Set sorting asc/desc
			if (this.EventAdapter.DatesSortBy == SortDateType.Date)
			{
				this.EventAdapter.DatesSortBy = SortDateType.ReverseDate;
			}
			else
			{
				this.EventAdapter.DatesSortBy = SortDateType.Date;
			}

			this.EventAdapter.SetDates();
		}

		/// <summary>
		/// Works the same way as SortDates, but for the location ordering and rows.
		/// </summary>
		private void SortLocations()
		{
			// Set sorting asc/desc
			if (this.EventAdapter.LocationsSortBy == SortLocationType.Location)
			{
				this.EventAdapter.LocationsSortBy = SortLocationType.ReverseLocation;
			}
			else
			{
				this.EventAdapter.LocationsSortBy = SortLocationType.Location;
			}

			this.EventAdapter.SetLocations();
		}

		public void SetAvailability(EditAvailability type)
		{
			if (type == EditAvailability.LocationWide)
			{
				// Availability editing happens in a separate activity, so this fragment is resumed
				// when the user comes back.
				this.Activity.StartActivity(typeof(SetLocationActivity));
			}
			else
			{
				this.Activity.StartActivity(typeof(SetAvailabilityActivity));
			}

			// Cleared so that the resume after the activity returns does not clear the adapter at
			// once; RefreshData still reloads the event.
			this.FirstTime = false;
		}

		public void EditEventMessage(EventMessage eventMessage)
		{
			var fragment = new EventEditMessageFragment();

			fragment.SetEventMessage(eventMessage);

			this.LoadFragment(fragment, FragmentHelper.EventFragmentTag);
		}

		public void CancelEvent()
		{
			this.LoadFragment(new EventCancelFragment(), FragmentHelper.EventFragmentTag);
		}

		public async void EditEvent()
		{
			// The account is fetched before either editor is built, because both take it alongside
			// the event.
			var account = await new AccountBL().GetAccount();

			// This way the new screen only for appointments/init
			if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Honeycomb)
			{
				var frag = new EventEditFragmentNew(this.EventDetail, account);
				this.LoadFragment(frag, FragmentHelper.EventFragmentTag);
			}
			else
			{
				var frag = new EventEditStepSummary(true) {EventDetail = this.EventDetail, Account = account};
				this.LoadFragment(frag, FragmentHelper.EventFragmentTag);
			}
		}

		public void DeleteEvent()
		{
			var messageBox = new MessageBoxHelper(this.Activity);
			var title = LanguageHelper.GetTranslation(this.Activity, Resource.String.DeleteEventMessageDeleteEvenThisEventQuestion);
			var message = LanguageHelper.GetTranslation(this.Activity, Resource.String.GeneralAreYouSureQuestion);
			var yesButton = LanguageHelper.GetTranslation(this.Activity, Resource.String.GeneralYes);
			var noButton = LanguageHelper.GetTranslation(this.Activity, Resource.String.GeneralNo);

			// The no label is passed before the yes label; only the positive handler below acts.
			var dialog = messageBox.GetConfirmationMessageBox(title, message, noButton, yesButton, "");
			Android.Support.V4.App.FragmentTransaction transaction = this.Activity.SupportFragmentManager.BeginTransaction();
			dialog.Show(transaction, "dialog_fragment");
			// Add action to the dialog.
			dialog.PositiveEventHandler += async (sender, e) =>
				{
					var eventBl = new EventBL();

					try
					{
						var eventRemoved = await eventBl.DeleteEvent(DeviceManager.Instance.CurrentEventDetail);

						// Refresh list
						ToastHelper.ShowEventRemoved(this.Activity, DeviceManager.Instance.CurrentEventDetail);
						DeviceManager.Instance.RefreshEventList = true;
						// Removes this fragment after the deletion succeeds. For expired events a
						// second removal follows, which pops one more fragment.
						this.RemoveFragment();

						if (DeviceManager.Instance.CurrentEventDetail.Status == Constants.EventStatus.Expired)
						{
							this.RemoveFragment();
						}
					}
					catch (ZenririaException e1)
					{
						new MessageBoxHelper(this.Activity).ExceptionDialog(e1);
					}
				};
		}

		public void SetFinalDate()
		{
			// This way the new screen only for appointments
			if (this.EventDetail.Type == Constants.EventTypes.Appointment)
			{
				var frag = new EventAppointmentSetFragment() { EventDetail = this.EventDetail };
				this.LoadFragment(frag, FragmentHelper.EventFragmentTag);
			}
			else
			{
				var frag = new EventSetSelectDateFragment() { EventDetail = this.EventDetail };
				this.LoadFragment(frag, FragmentHelper.EventFragmentTag);
			}
		}

		public void ExtraMessage()
		{
			// The extra-message screen receives the current shared event detail.
			var frag = new EventExtraMessageFragment() { EventDetail = this.EventDetail };
			this.LoadFragment(frag, FragmentHelper.EventFragmentTag);
		}
		#endregion
	}
}
