/*
 * Creates or edits a group. It shows a name field and, when the address book has contacts, every
 * contact sorted by name with a checkmark for membership. Taps change ContactsList, a separate
 * copy, so the group is left untouched until item 11 writes the name and that list into it and
 * calls SaveAddressBookGroup. Item 9 calls RemoveAddressBookGroup. Contacts are matched by name
 * and email.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using System.Collections.Generic;
using System.Linq;
using Zenriria.Model;
using Zenriria.AL;
using IMenu = Xamarin.ActionbarSherlockBinding.Views.IMenu;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using MenuInflater = Xamarin.ActionbarSherlockBinding.Views.MenuInflater;

namespace Zenriria
{
	public class EditGroupFragment : AddressBookBaseFragment
	{
		#region Fields

		LinearLayout BlankScrollingLinearLayout;
		Zenriria.Model.Group Group;
		EditText NameEditTextView;
		List<Zenriria.Model.Contact> ContactsList;
		ListView ListView;
		BaseAdvancedAdapter Adapter;

		#endregion

		#region Constructors

		/// <summary>
		/// A null name becomes "" and null Contacts becomes an empty list. ContactsList is always a
		/// different list object from Group.Contacts, so toggling never alters the group before
		/// accept.
		/// </summary>
		public EditGroupFragment(Zenriria.Model.Group group)
		{
			Group = group;

			if (Group.Name == null)
				Group.Name = "";

			if (Group.Contacts == null)
			{
				Group.Contacts = new List<Zenriria.Model.Contact>();
				ContactsList = new List<Zenriria.Model.Contact>();
			}
			else
				ContactsList = new List<Zenriria.Model.Contact>(Group.Contacts);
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

		public override void OnStart()
		{
			base.OnStart();
		}

		public override void OnResume()
		{
			base.OnResume();

			// An empty name shows the add-group title; otherwise the group's own name is the
			// title.
			if (string.IsNullOrEmpty(Group.Name))
				SherlockActivity.SetActivityTitle(Resource.String.AddGroup, true);
			else
				SherlockActivity.SetActivityTitle(Group.Name, true);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			// Remove is offered only for a group with a nonzero Id.
			if (Group.Id != 0)
				MenuItemHelper.CreateRemove(menu);

			MenuItemHelper.CreateAccept(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == 11)
			{
				Group.Name = NameEditTextView.Text;

				// The group's list is replaced by the working copy only here, so leaving without
				// accepting discards the selection changes.
				Group.Contacts = ContactsList;
				SaveAddressBookGroup(Group);

				return true;
			}
			else if(item.ItemId == 9)
			{
				RemoveAddressBookGroup(Group);

				return true;
			}

			return true;
		}

		void CreateViewsCoordinator()
		{
			AddHeaderCell(Activity.GetTranslation(Resource.String.AddGroup), true, true);
			
			AddEditNameCell();

			if (AddressBook.Contacts.Count > 0)
			{
				AddHeaderCell (Activity.GetTranslation(Resource.String.Contacts), true, true);
				
				AddContactCells();
			}

			AddHeaderCell(" ", true, false);
		}

		void AddHeaderCell(string headerText, bool showTopBorder, bool showBottomBorder)
		{
			BlankScrollingLinearLayout.AddView(GetHeaderCell(headerText, showTopBorder, showBottomBorder));
		}

		void AddEditNameCell()
		{
			// The helper builds the cell with an empty name, and SetText then fills in the group
			// name, which the constructor guarantees is not null.
			var cellEditText = GetEditNameCell();

			cellEditText.SetText(Group.Name);

			NameEditTextView = cellEditText.GetEditTextView();

			BlankScrollingLinearLayout.AddView(cellEditText);
		}

		void AddContactCells()
		{
			// Sorts a copy of the book's contacts by name. The last sorted item, found by
			// reference, gets no bottom border.
			var contacts = AddressBook.Contacts.OrderBy(x => x.Name).ToList();

			contacts.ForEach(x =>
			{
				if (x == contacts.LastOrDefault())
				{
					AddContactCell(x, false);

					return;
				}

				AddContactCell(x, true);
			});
		}

		void AddContactCell(Zenriria.Model.Contact contact, bool showBottomBorder)
		{
			var contactCell = new CellContact (Activity, contact.Name, contact.EmailAddress);

			contactCell.ShowIndentedBottomBorder(showBottomBorder);

			// Example: ContactsList holds {"Bob","b@x"}, and the book's contact with the same two
			// values is a different object; it is still shown checked.
			if (ContactsList.FirstOrDefault(x => x.Name == contact.Name && x.EmailAddress == contact.EmailAddress) != null)
			{
				contactCell.ShowCheckMark (true);
			}
			else
			{
				contactCell.ShowCheckMark (false);
			}

			contactCell.Click += (sender, e) =>
			{
				ToggleContactInGroup(contactCell, contact);
			};

			BlankScrollingLinearLayout.AddView(contactCell);
		}

		/// <summary>
		/// A contact matched by name and email is removed from ContactsList; otherwise the address
		/// book's contact object is added, and the checkmark follows.
		/// </summary>
		void ToggleContactInGroup(CellContact cellContact, Zenriria.Model.Contact contact)
		{
			var selectedContact = ContactsList.FirstOrDefault(x => x.Name == contact.Name && x.EmailAddress == contact.EmailAddress);

			if (selectedContact != null)
			{
				ContactsList.Remove(selectedContact);

				cellContact.ShowCheckMark(false);
			}
			else
			{
				ContactsList.Add(contact);

				cellContact.ShowCheckMark(true);
			}
		}

		#endregion
	}
}
