/*
 * Shared base for the address book screens. It exposes the current address book, which lives in
 * the DeviceManager singleton, and loads it through AddressBookBL the first time it is needed.
 * Saving or removing a group, and removing a contact, follow one path: hide the keyboard, send the
 * item wrapped with the current book to AddressBookBL, store the returned book as the current one,
 * show a toast and close this fragment. A ZenririaException shows an error dialog and keeps the
 * fragment open. Removals first show a confirmation dialog and only call the service from its
 * positive handler.
 */
using Android.OS;
using System.Threading.Tasks;
using System.Collections.Generic;
using Android.App;
using Android.Support.V4.App;
using System;
using Android.Content;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Text;
using Xamarin.ActionbarSherlockBinding.Views;
using Android.Views;
using Android.Widget;
using Zenriria.BL;
using Zenriria.Model;
using Zenriria.Core;
using Zenriria.AL;

namespace Zenriria
{
	public class AddressBookBaseFragment : SherlockFragment
	{
		#region Properties

		/// <summary>
		/// Static, so every subclass instance reads and writes the same DeviceManager state.
		/// Assigning it replaces the book seen by all screens.
		/// </summary>
		public static AddressBook AddressBook
		{
			get { return DeviceManager.Instance.CurrentAddressBook; } 
			set { DeviceManager.Instance.CurrentAddressBook = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Loads only when no book is cached yet. Because the method is async void, OnCreate
		/// returns to the framework at the await, and the assignment happens later, when the load
		/// finishes.
		/// </summary>
		public async override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			if(AddressBook == null)
				AddressBook = await new AddressBookBL().GetAddressBook();
		}
			
		/// <summary>
		/// Awaitable form of the same lazy load. It returns the stored book when present; otherwise
		/// it fetches the book, stores it in DeviceManager and returns it, so later calls reuse the
		/// stored book.
		/// </summary>
		public async Task<AddressBook> GetAddressBook()
		{
			if (DeviceManager.Instance.CurrentAddressBook == null)
				DeviceManager.Instance.CurrentAddressBook = await new AddressBookBL().GetAddressBook();

			return DeviceManager.Instance.CurrentAddressBook;
		}

		public CellHeader GetHeaderCell(string headerText, bool showTopBorder, bool showBottomBorder)
		{
			var headerCell = new CellHeader(Activity, headerText);

			headerCell.ShowTopBorder(showTopBorder);

			headerCell.ShowBottomBorder(showBottomBorder);

			return headerCell;
		}

		/// <summary>
		/// With the defaults the cell is empty and has no borders. The person-name input type is
		/// set on the inner EditText.
		/// </summary>
		public CellEditText GetEditNameCell (string name = "", bool showTopBorder = false, bool showBottomBorder = false)
		{
			var cellEditText = new CellEditText(Activity);

			cellEditText.SetHintText(LanguageHelper.GetTranslation(Activity, Resource.String.Name));

			cellEditText.SetText(name);

			cellEditText.ShowTopBorder(showTopBorder);

			cellEditText.ShowBottomBorder(showBottomBorder);

			cellEditText.GetEditTextView().InputType = InputTypes.TextVariationPersonName;

			return cellEditText;
		}

		/// <summary>
		/// The whole current book is replaced by the one AddressBookBL returns rather than patched,
		/// so after success the passed group object is no longer the instance held in the book.
		/// </summary>
		public async void SaveAddressBookGroup(Group group)
		{
			this.HideKeyboard();

            try
			{
				var response = await new AddressBookBL().EditGroup(new EditGroup(group, AddressBook));

				DeviceManager.Instance.CurrentAddressBook = response;

				ToastHelper.GroupChanged(Activity);

				this.RemoveFragment();
			}
			catch(ZenririaException e)
			{
				new MessageBoxHelper(Activity).ExceptionDialog(e);
			}
        }

		/// <summary>
		/// Nothing is sent until the user confirms. Cancelling simply leaves the group unchanged.
		/// </summary>
		public void RemoveAddressBookGroup(Group group)
		{
			this.HideKeyboard();

			AlertDialogFragment dialogFragment = new MessageBoxHelper(Activity).GetConfirmationMessageBox(
				LanguageHelper.GetTranslation(Activity, Resource.String.ConfirmationRemove),
				LanguageHelper.GetTranslation(Activity, Resource.String.QuestionRemove),
				LanguageHelper.GetTranslation(Activity, Resource.String.Cancel),
				LanguageHelper.GetTranslation(Activity, Resource.String.Remove));

			Android.Support.V4.App.FragmentTransaction transaction = Activity.SupportFragmentManager.BeginTransaction();
		
			dialogFragment.Show(transaction, "dialog_fragment");

			// The handler reads AddressBook when the user confirms, not when the dialog opened, so
			// it pairs the group with whichever book is current at that moment.
			dialogFragment.PositiveEventHandler += async (sender, e) =>
			{
                try
                {
                    var response = await new AddressBookBL().RemoveGroup(new EditGroup(group, AddressBook));

                    DeviceManager.Instance.CurrentAddressBook = response;

                    ToastHelper.GroupRemoved(Activity);

                    this.RemoveFragment();
                }
                catch (ZenririaException ex)
                {
                    new MessageBoxHelper(Activity).ExceptionDialog(ex);
                }
            };
		}

		/// <summary>
		/// Same confirm-then-remove flow as RemoveAddressBookGroup, but it calls RemoveContact with
		/// an EditContact and shows the contact-removed toast.
		/// </summary>
		public void RemoveAddressBookContact(Contact contact)
		{
			this.HideKeyboard();

			AlertDialogFragment dialogFragment = new MessageBoxHelper(Activity).GetConfirmationMessageBox(
				LanguageHelper.GetTranslation(Activity, Resource.String.ConfirmationRemove),
				LanguageHelper.GetTranslation(Activity, Resource.String.QuestionRemove),
				LanguageHelper.GetTranslation(Activity, Resource.String.Cancel),
				LanguageHelper.GetTranslation(Activity, Resource.String.Remove));

			Android.Support.V4.App.FragmentTransaction transaction = Activity.SupportFragmentManager.BeginTransaction();

			dialogFragment.Show(transaction, "dialog_fragment");

			dialogFragment.PositiveEventHandler += async (sender, e) =>
			{
                try
                {
                    var response = await new AddressBookBL().RemoveContact(new EditContact(contact, AddressBook));

                    DeviceManager.Instance.CurrentAddressBook = response;

                    ToastHelper.ContactRemoved(Activity);

                    this.RemoveFragment();
                }
                catch (ZenririaException ex)
                {
                    new MessageBoxHelper(Activity).ExceptionDialog(ex);
                }
            };
		}

		#endregion
	}
}
