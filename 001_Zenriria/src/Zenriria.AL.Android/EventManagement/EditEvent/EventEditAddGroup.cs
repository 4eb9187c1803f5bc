/*
 * Lets the user pick address book groups and adds each selected group's contacts to the event as
 * participants. OnStart loads the address book asynchronously, wraps each group in a SelectGroup
 * and binds the list to the adapter. Row taps toggle a row's checkbox. The accept menu item calls
 * SaveAction, which turns the contacts of the selected groups into participants on EventDetail,
 * shows how many were added and closes the fragment. EventDetail must be set before saving.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Xamarin.ActionbarSherlockBinding;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Support.V4.App;

using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;
using Zenriria.AL;

namespace Zenriria
{
	/// <summary>
	/// Event edit participants from address book groups.
	/// </summary>
	public class EventEditAddGroup : BaseSherlockListFragment
	{
		/// <summary>
		/// Only this item id is handled; any other id returns false so the selection falls through
		/// to other handlers.
		/// </summary>
		const int AcceptItemId = 11;

		/// <summary>
		/// Stays null until the address book load in OnStart finishes; SaveAction does nothing
		/// while it is null.
		/// </summary>
		protected List<SelectGroup> Groups { get; set; }

		public EventDetail EventDetail {
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EventEditAddGroup"/> class.
		/// </summary>
		public EventEditAddGroup () : base()
		{

		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
	
			HasOptionsMenu = true;
		}

		public override void OnCreateOptionsMenu (Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			MenuItemHelper.CreateAccept(menu);
		}

		public override bool OnOptionsItemSelected (Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
		{
			if (item.ItemId == AcceptItemId)
			{
				// save
				SaveAction ();

				return true;
			}

			return false;
		}
	
		/// <summary>
		/// The list is rebuilt on every start, so selections made before the fragment stopped are
		/// lost.
		/// </summary>
		public override async void OnStart()
		{
			base.OnStart ();

			// track the page view
			AnalyticsHelper.TrackScreen(this.SherlockActivity, "Edit event add participant address book group");

			try
			{
				AddressBook addressbook = await new AddressBookBL ().GetAddressBook ();

				Groups = new List<SelectGroup> ();

				foreach (var group in addressbook.Groups)
					Groups.Add (new SelectGroup (group));

				ListAdapter = new GroupSelectionListAdapter (this.Activity, Groups);
			}
			catch (ZenririaException ex)
			{
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
		}

		public void SaveAction()
		{
			// get the groups
			if (Groups == null)
				return;
			List<SelectGroup> selectGroups = Groups.Where (group => group.Selected).ToList ();

			// construct the participants
			var groupContacts = new List<Contact> ();

			// Contacts from all selected groups are put into one list, so a contact in two
			// selected groups is offered twice.
			foreach (var group in selectGroups)
			{
				if (group.Contacts != null)
					groupContacts.AddRange (group.Contacts);
			}

			// add the participants
			int added = 0;
			foreach (var contact in groupContacts)
			{
				// Only participants that AddParticipant accepts are counted; e.g. two groups of 3
				// and 2 contacts give 5 attempts, but the toast may show fewer.
				if (EventDetail.AddParticipant (new Participant () { Name = contact.Name, Emailaddress = contact.EmailAddress }))
					added++;
			}

			// give feedback to the user
			Toast.MakeText (this.SherlockActivity, string.Format (this.Activity.GetTranslation(Resource.String.ev_participant_added_groups), added), ToastLength.Short).Show ();

			this.RemoveFragment ();
		}

		public override void OnResume ()
		{
			base.OnResume ();
			
			// set the title
			SherlockListFragmentExtensions.SetActivityTitle (this.SherlockActivity, this.Activity.GetTranslation(Resource.String.tit_eventedit_participant_group), true, true);
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			base.OnListItemClick (l, v, position, id);

			var cb = v.FindViewById<CheckBox>(Resource.Id.selectcontact_checkbox);

			// click on the checkbox to show the animation
			if (cb == null)
				return;

			// Clicking the row's checkbox makes a tap anywhere on the row toggle it.
			cb.PerformClick ();
		}
	}
}
