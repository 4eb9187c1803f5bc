/*
 * Read-only view of one group. It shows a header, an edit cell and the group's contacts sorted by
 * name, and tapping a contact opens ContactFragment for it. A single always-visible menu item with
 * id 0 opens EditGroupFragment for the same group object. On resume the fragment closes itself
 * when the group's Id no longer appears in the current address book, as happens after the group
 * has been removed.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using System.Linq;
using Zenriria.AL;
using System;
using System.Collections.Generic;
using IMenu = Xamarin.ActionbarSherlockBinding.Views.IMenu;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using MenuInflater = Xamarin.ActionbarSherlockBinding.Views.MenuInflater;

namespace Zenriria
{
	public class GroupFragment : AddressBookBaseFragment
	{
		#region Fields

		LinearLayout BlankScrollingLinearLayout;
		Zenriria.Model.Group Group;

		#endregion

		#region Constructors

		public GroupFragment(Zenriria.Model.Group group)
		{
			Group = group;
		}

		#endregion

		#region Methods

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.GenericScrollingView, container, false);

			BlankScrollingLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.BlankScrollingLinearLayout);

			CreateViewsCoordinator();

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			// The lookup is by Id rather than by reference because saves and removals replace the
			// whole book with the returned one, so this Group object may no longer be in it.
			if (!AddressBook.Groups.Any(x => x.Id == Group.Id))
			{
				this.RemoveFragment();

				return;
			}
			
			// A null, empty or whitespace name falls back to the add-group title.
			if (string.IsNullOrWhiteSpace(Group.Name))
			{
				SherlockActivity.SetActivityTitle(Resource.String.AddGroup, true);

				return;
			}

			SherlockActivity.SetActivityTitle(Group.Name, true);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			// Item id 0 is the value OnOptionsItemSelected checks to open the edit screen.
			IMenuItem item = menu.Add(0, 0, 0, Resource.String.EditGroup);
			item.SetShowAsAction((int)MenuItemShowAsAction.Always);
			item.SetTitle (Resource.String.EditGroup);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == 0)
			{
				LoadEditGroupFragment();

				return true;
			}

			// Any other item is also reported as handled, with no action.
			return true;
		}

		void CreateViewsCoordinator()
		{
			AddHeaderCell (Activity.GetTranslation(Resource.String.Contacts), true, true);
			
			AddContactCells();

			AddHeaderCell(" ", true, false);
		}

		void AddHeaderCell(string text, bool showTopBorder, bool showBottomBorder)
		{
			var cell = GetHeaderCell(text, showTopBorder, showBottomBorder);

			BlankScrollingLinearLayout.AddView(cell);
		}

		void AddContactCells()
		{
            // The edit cell comes first, above the contacts, drawn with the single-cell border
            // background.
            AddEditCell(Resource.String.EditContacts);

            // The sort works on a new list, so the group's own Contacts order is left unchanged.
            var sortedGroupContacts = new List<Zenriria.Model.Contact>(Group.Contacts).OrderBy(x => x.Name).ToList();

            sortedGroupContacts.ForEach(x =>
			{
                if (x == sortedGroupContacts.LastOrDefault())
                {
                    AddContactCell(x, false);

                    return;
                }

                AddContactCell(x, true);
			});
        }

		public void AddEditCell(int resourceId)
		{
			var addCell = new CellAddItem (Activity, resourceId);
			addCell.ShowBottomBorder (true);

            addCell.SetBackgroundResource(Resource.Drawable.CellBorderSingle);

            BlankScrollingLinearLayout.AddView(addCell);
		}

		private void AddContactCell(Zenriria.Model.Contact contact, bool showBottomBorder)
		{
		    var cell = new CellContact(Activity, contact.Name, contact.EmailAddress);
		    cell.ShowIndentedBottomBorder(showBottomBorder);
            cell.ShowArrowNextImage(true);
            
            // The tap passes the group's own contact object, so edits made in ContactFragment
            // apply to that object.
            cell.Click += (sender, e) =>
            {
               LoadContactFragment(contact);
            };
            
            BlankScrollingLinearLayout.AddView(cell);
		}

		public void LoadContactFragment(Zenriria.Model.Contact contact)
		{
			this.LoadFragment(new ContactFragment(contact), FragmentHelper.AddressBookFragmentTag);
		}

		public void LoadEditGroupFragment()
		{
			this.LoadFragment(new EditGroupFragment(Group), FragmentHelper.AddressBookFragmentTag);
		}

		#endregion
	}
}
