/*
 * Builds the flat list of cells that a contact list shows: a blank header, an "add contact" cell,
 * then one header per initial letter from A to Z followed by the contacts with that initial, and
 * finally a "#" group for every other initial. Each cell stores its data object and, as a string,
 * the name of one of the static view builders here. Selectable cells get click handlers that open
 * a ContactFragment, either for the chosen contact or for a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Zenriria.Model;
using Xamarin.ActionbarSherlockBinding.App;

namespace Zenriria.AL
{
	public class AdvancedContactListAdapter:BaseAdvancedAdapter
	{
		public AddressBook AddressBook { get; set; }

		public AdvancedContactListAdapter (SherlockFragment fragment, Activity activity, AddressBook addressBook)
			:base(activity, fragment)
		{
			AddressBook = addressBook;
			InitializeCells ();
		}

		public override void InitializeCells()
		{
			Cells = new List<AdvancedAdapterCell> ();
			CreateHeaderAdapterCell ("");
			CreateEditAdapterCell (LanguageHelper.GetTranslation (Activity, Resource.String.add_contact));

			// With no contacts, the list holds only the blank header and the add cell, with no
			// letter or "#" headers.
			if (AddressBook.Contacts.Count == 0) {
				return;
			}
			// Within each letter group, contacts keep their AddressBook order. For example,
			// contacts "anna", "3D" and "Bob" give headers "", add, "A", anna, "B", Bob, "#", 3D.
			for (char letter = 'a'; letter <= 'z';letter++)
			{
				string localLetter = letter.ToString().ToLower();
				if (AddressBook.Contacts.Any (x => x.Name [0].ToString ().ToLower () == localLetter)) {
					CreateHeaderAdapterCell (letter.ToString ().ToUpper ());
					AddressBook.Contacts.Where(x => x.Name [0].ToString ().ToLower () == localLetter).ToList ().ForEach (x => 
						{
							CreateContactAdapterCell (x);
						});
				}
			}
			// This picks up every initial the letter loop skipped, such as digits, punctuation and
			// accented letters like 'é', because the test only compares against 'a' to 'z'.
			List<Contact> restItems = AddressBook.Contacts.Where (x => {
				char first = x.Name [0].ToString ().ToLower () [0];
				return first < 'a' || first > 'z';
			}).ToList ();
			if (restItems != null && restItems.Count > 0) {
				CreateHeaderAdapterCell ("#");
				restItems.ForEach (x => {
					CreateContactAdapterCell (x);
				});
			}
		}

		private void CreateHeaderAdapterCell(string text)
		{
			Cells.Add (new AdvancedAdapterCell () {
				Id = 0,
				IsEnabled = false,
				Method = "GetHeaderCell",
				Object = text
			});
		}

		private void CreateEditAdapterCell(string text)
		{
			AdvancedAdapterCell cell = new AdvancedAdapterCell () {
				Id = 0,
				IsEnabled = true,
				Method = "GetEditCell",
				Object = text
			};
			// The add cell opens the same ContactFragment as an existing contact, but passes it a
			// new, empty Contact.
			cell.Click += new ClickAdvancedCell (LoadAddContactFragment);
			Cells.Add (cell);
		}

		private void CreateContactAdapterCell(Contact contact)
		{
			AdvancedAdapterCell cell = new AdvancedAdapterCell () {
				Id = 0,
				IsEnabled = true,
				Method = "GetContactCell",
				Object = contact
			};
			cell.Click += new ClickAdvancedCell (LoadContactFragment);
			Cells.Add (cell);
		}

		//cells
		public static View GetHeaderCell(Activity activity, ViewGroup parent, string value)
		{
			CellHeader cell = new CellHeader (activity, value, "");
			cell.ShowTopBorder (false);
			cell.ShowBottomBorder (false);
			return cell;
		}

		public static View GetContactCell (Activity activity, ViewGroup parent, Contact value)
		{
			CellContact cell = new CellContact (activity, value.Name, value.EmailAddress);
			cell.ShowArrowNextImage (true);
			return cell;
		}
		public static View GetEditCell (Activity activity, ViewGroup parent, string text)
		{
			View layout = new CellAddItem (activity, text);
			layout.SetBackgroundResource (Resource.Drawable.listviewonclickselector);
			return layout;
			
		}
		//events

		public void LoadContactFragment(AdvancedAdapterCell cell)
		{
			// The cast holds because this handler is attached only to cells made by
			// CreateContactAdapterCell, whose Object is a Contact.
			Contact contact = (Contact)cell.Object;
			Fragment.LoadFragment (new ContactFragment (contact), FragmentHelper.AddressBookFragmentTag);
		}
		public void LoadAddContactFragment(AdvancedAdapterCell cell)
		{
			Fragment.LoadFragment (new ContactFragment (new Contact ()), FragmentHelper.AddressBookFragmentTag);
		}
	}
}
