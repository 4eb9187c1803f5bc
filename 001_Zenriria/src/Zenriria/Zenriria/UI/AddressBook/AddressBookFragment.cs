/*
 * Shows the address book as a list of contacts and offers a Groups action that swaps in the groups
 * list. OnStart loads the address book once if none is held, then builds a contact adapter whose
 * cells handle taps. The item-click handler wired in OnCreateView forwards each tap to the adapter
 * cell at the tapped position, so the adapter must be in place before any tap arrives.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenriria.AL.GUIComponents;
using Zenriria.AL;
using Xamarin.Mobile;
using Zenriria.Model;
using Zenriria.BL;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Text.Style;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;

namespace Zenriria
{
	public class AddressBookFragment : AddressBookBaseFragment
	{
        private const int ShowAsActionAlways = 2;

        private ListView ListView;
		private BaseAdvancedAdapter Adapter;
		
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			// Without this, OnCreateOptionsMenu is not called and the Groups item never appears.
			HasOptionsMenu = true;
		}
	
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            var view = inflater.Inflate(Resource.Layout.Container, container, false);

            ListView = view.FindViewById<ListView>(Resource.Id.MainListView);
            ListView.ItemClick += (sender, e) => 
            {
				Adapter.Cells[e.Position].OnClick();
            };
			
			return view;
		}
		
		public override void OnResume()
		{
			base.OnResume();
			
			this.SetActivityTitle(Resource.String.AddressBook, true, true);
		}
		
		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			// The item id 0 given here is the value OnOptionsItemSelected checks before opening
			// the groups list.
			var item = menu.Add(0, 0, 0, Resource.String.GroupsLabel);
            item.SetShowAsAction(ShowAsActionAlways);
            item.SetTitle(Resource.String.GroupsLabel);
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == 0)
			{
                LoadGroupsFragment();
                return true;
			}
			// Any other item is also reported as handled.
			return true;
		}

        public async override void OnStart()
        {
            base.OnStart();

            // The book is fetched only when none is held, so returning to this fragment reuses it
            // instead of loading it again.
            if (AddressBook == null)
            {
                AddressBook = await new AddressBookBL().GetAddressBook();
            }

			Adapter = new AdvancedContactListAdapter(this, Activity, AddressBook);

            ListView.Adapter = Adapter;
        }
		
        public void LoadGroupsFragment()
        {
            this.LoadFragment(new GroupsFragment(), FragmentHelper.AddressBookFragmentTag);
        }
	}
}
