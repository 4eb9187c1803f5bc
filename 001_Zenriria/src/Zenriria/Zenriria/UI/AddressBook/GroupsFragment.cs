/*
 * Lists the address book's groups, using the same container layout and tap routing as the contact
 * list. OnStart loads the address book only if none is held yet, then attaches a group adapter.
 * Each list tap is passed to the adapter cell at the tapped position.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zenriria.AL.GUIComponents;
using Zenriria.AL;
using Xamarin.Mobile;
using Zenriria.Core;
using Xamarin.ActionbarSherlockBinding.Views;
using Zenriria.BL;

namespace Zenriria
{
	public class GroupsFragment : AddressBookBaseFragment
	{
        ListView ListView;
		private BaseAdvancedAdapter Adapter;
		
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			HasOptionsMenu = true;
		}
		
		public override void OnResume()
		{
			base.OnResume();
			
			this.SetActivityTitle(Resource.String.GroupsLabel, true, true);
		}
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            var view = inflater.Inflate(Resource.Layout.Container, container, false);

            ListView = view.FindViewById<ListView>(Resource.Id.MainListView);
            ListView.ItemClick += (sender, e) =>
            {
                // Rows exist only once OnStart has set both Adapter and ListView.Adapter, so
                // Adapter is non-null whenever this fires.
                Adapter.Cells[e.Position].OnClick();
            };

            return view;
		}

        public async override void OnStart()
        {
            base.OnStart();

            if (AddressBook == null)
            {
                AddressBook = await new AddressBookBL().GetAddressBook();
            }

            Adapter = new AdvancedGroupsListAdapter(this, Activity, AddressBook);

            ListView.Adapter = Adapter;
        }
	}
}
