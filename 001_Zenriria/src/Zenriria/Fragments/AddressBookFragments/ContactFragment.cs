/*
 * Edits one contact. It builds a scrolling list with a name cell, an email cell and, when the
 * address book has groups, one checkable cell per group showing membership. Tapping a group cell
 * adds the contact to, or removes it from, that group's Contacts list in the shared book straight
 * away; contacts are matched by name and email, not by object. Menu item 11 copies the text fields
 * into the contact and sends it through AddressBookBL; item 9 hands the contact to the base class
 * for removal. The constructor strips blank contacts from every group, so AddressBook must already
 * be loaded when it runs.
 */
using Android.OS;
using Android.Text;
using System.Linq;
using Zenriria.AL;
using Android.Widget;
using Android.Views;
using Zenriria.Core;
using Zenriria.Model;
using Zenriria.Core.Enumeration;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using System.Collections.Generic;
using Zenriria.BL;
using IMenu = Xamarin.ActionbarSherlockBinding.Views.IMenu;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using MenuInflater = Xamarin.ActionbarSherlockBinding.Views.MenuInflater;

namespace Zenriria
{
	public class ContactFragment : AddressBookBaseFragment
	{
		#region Fields

		/// <summary>
		/// View references are assigned while OnCreateView builds the cells. The two EditText
		/// fields are read back when saving.
		/// </summary>
		LinearLayout BlankScrollingLinearLayout;
		Zenriria.Model.Contact Contact;
		EditText NameEditTextView;
		EditText EmailEditTextView;

		#endregion

		#region Constructors

		/// <summary>
		/// RemoveEmptyContacts reads the static AddressBook here, before any lifecycle callback, so
		/// a null book at this point throws.
		/// </summary>
		public ContactFragment(Contact contact)
		{
			Contact = contact;
			RemoveEmptyContacts();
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

			ContactViewsCoordinator();

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			SherlockActivity.SetActivityTitle(Resource.String.Contact, true);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			// A remove item is offered only for a contact with a nonzero Id; with Id 0 only the
			// accept item is added.
			if (Contact.Id != 0)
				MenuItemHelper.CreateRemove(menu);

			MenuItemHelper.CreateAccept(menu);
		}

		/// <summary>
		/// Every item is reported as handled; ids other than 11 and 9 do nothing.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
		    if (item.ItemId == 11)
		    {
		        SaveAddressBookContact();
		    }
		    else if (item.ItemId == 9)
		    {
		        RemoveAddressBookContact(Contact);
		    }

		    return true;
		}

		public async void SaveAddressBookContact()
		{
			this.HideKeyboard();

			// The edits are written onto the shared Contact object before the call, so they stay
			// on it even when the call fails.
			Contact.Name = NameEditTextView.Text;
			Contact.EmailAddress = EmailEditTextView.Text;

			try
			{
				var response = await new AddressBookBL().EditContact(new EditContact(Contact, AddressBook));

				DeviceManager.Instance.CurrentAddressBook = response;

				ToastHelper.ContactChanged(Activity);

				this.RemoveFragment();
			}
			catch(ZenririaException e)
			{
				new MessageBoxHelper(Activity).ExceptionDialog(e);

				// After the error dialog, focus moves to the field the code names: Name goes to
				// the name field, and Email or InvalidContactEmail go to the email field. Any
				// other code leaves focus where it is.
				if (e.Code == ZenririaExceptionCode.Name)
				{
					NameEditTextView.RequestFocus();

					return;
				}
				
				if (e.Code == ZenririaExceptionCode.Email || e.Code == ZenririaExceptionCode.InvalidContactEmail)
				{
					EmailEditTextView.RequestFocus();

					return;
				}
			}
		}

		/// <summary>
		/// Cell order is: contact header, name, email, an optional groups section, then a blank
		/// header with only a top border that closes the list.
		/// </summary>
		void ContactViewsCoordinator()
		{
			AddHeader(Activity.GetTranslation(Resource.String.Contact), true, true);
			
			AddContactNameCell();
			
			AddContactEmailAddressCell();

			if (AddressBook.Groups.Count > 0)
			{
				AddHeader (Activity.GetTranslation(Resource.String.Groups), true, true);
				
				AddGroups();
			}

			AddHeader (" ", true, false);
		}

		void AddHeader(string headerText, bool showTopBorder, bool showBottomBorder)
		{
			var cell = new CellHeader (Activity, headerText);

			cell.ShowTopBorder (showTopBorder);

			cell.ShowBottomBorder (showBottomBorder);

			BlankScrollingLinearLayout.AddView(cell);
		}

		void AddContactNameCell()
		{
			var cellEditText = new CellEditText (Activity);

			cellEditText.SetHintText(Activity.GetTranslation(Resource.String.Name));

			if (Contact != null)
				cellEditText.SetText (Contact.Name);

			cellEditText.ShowBottomBorder (true);
			
			NameEditTextView = cellEditText.GetEditTextView();
			NameEditTextView.InputType = InputTypes.TextVariationPersonName;
			NameEditTextView.InputType = InputTypes.TextFlagCapWords;

			BlankScrollingLinearLayout.AddView(cellEditText);
		}

		void AddContactEmailAddressCell()
		{
			var cellEditText = new CellEditText (Activity);

			cellEditText.SetHintText(Activity.GetTranslation(Resource.String.EmailAddress));
			
			if (Contact != null)
				cellEditText.SetText (Contact.EmailAddress);

			cellEditText.ShowBottomBorder (false);

			EmailEditTextView = cellEditText.GetEditTextView();
			EmailEditTextView.InputType = InputTypes.TextVariationEmailAddress;

			BlankScrollingLinearLayout.AddView(cellEditText);

		}

		void AddGroups()
		{
			AddressBook.Groups.ForEach(x => 
			{
				AddGroupCell(x);
			});
		}

		void AddGroupCell(Zenriria.Model.Group addressBookGroup)
		{
			var groupCell = new CellSingleText (Activity);

			groupCell.SetText(addressBookGroup.Name);

			addressBookGroup.Contacts.Contains(Contact);

            // A checkmark is set only when both name and email are non-empty, so a blank new
            // contact shows every group unchecked. For example, a contact "Ann"/"a@x" is checked
            // in a group holding a different object with the same two values.
            if (!string.IsNullOrEmpty(Contact.Name) && !string.IsNullOrEmpty(Contact.EmailAddress))
            {
                groupCell.ShowCheckMark(addressBookGroup.Contacts.Any(x => x.Name == Contact.Name && x.EmailAddress == Contact.EmailAddress));
            }

			// Reference comparison against the last group decides which cell drops its indented
			// bottom border.
			if (addressBookGroup == AddressBook.Groups.LastOrDefault())
				groupCell.ShowIndentedBottomBorder(false);
			else
				groupCell.ShowIndentedBottomBorder(true);

			groupCell.Click += (sender, e) =>
			{
				AddContactToGroup(addressBookGroup, groupCell);
			};

			BlankScrollingLinearLayout.AddView(groupCell);
		}

		/// <summary>
		/// Membership changes immediately on the in-memory group, before any save, so they remain
		/// even if the user leaves without accepting. A match by name and email is removed;
		/// otherwise this Contact object itself is added.
		/// </summary>
		void AddContactToGroup(Zenriria.Model.Group addressBookGroup, CellSingleText groupCell)
		{
			var selectedContact = addressBookGroup.Contacts.FirstOrDefault(x => x.Name == Contact.Name && x.EmailAddress == Contact.EmailAddress);
			
			if (selectedContact != null)
			{
				addressBookGroup.Contacts.Remove(selectedContact);

				groupCell.ShowCheckMark(false);
			}
			else
			{
				addressBookGroup.Contacts.Add(Contact);

				groupCell.ShowCheckMark(true);
			}
		}
		
		/// <summary>
		/// Removes every group contact whose name or email is null or empty. ToList takes a
		/// snapshot first, because removing from the list while enumerating Where over it would
		/// throw InvalidOperationException.
		/// </summary>
		void RemoveEmptyContacts()
		{
			AddressBook.Groups.ForEach(group =>
			{
				group.Contacts.Where(groupContact => string.IsNullOrEmpty(groupContact.Name) || string.IsNullOrEmpty(groupContact.EmailAddress))
					.ToList()
					.ForEach(y => group.Contacts.Remove(y));
			});
		}

		#endregion
	}
}
