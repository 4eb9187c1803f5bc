/*
 * Builds the rows of the address book's groups screen as cells for the reflective base adapter.
 * The rows are a disabled empty header, a cell that opens an editor for a new group, then one cell
 * per group sorted by name. Each cell names one of the static view methods below, which the base
 * adapter finds by name and calls with the cell's Object. That Object's type must therefore match
 * the third parameter of the named method.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Model;

namespace Zenriria.AL
{
	/// <summary>
	/// The groups of the address book, A-Z, after a cell to add a group; a tap opens the group.
	/// </summary>
	public class AdvancedGroupsListAdapter : BaseAdvancedAdapter
	{
		public AddressBook AddressBook { get; set; }

		public AdvancedGroupsListAdapter(SherlockFragment fragment, Activity activity, AddressBook addressBook)
			: base(activity, fragment)
		{
			AddressBook = addressBook;
			// Cells must be filled before the list asks for Count; assigning AddressBook later
			// does not rebuild them without another call to InitializeCells.
			InitializeCells();
		}

		public override void InitializeCells()
		{
			Cells = new List<AdvancedAdapterCell>();
			Cells.Add(new AdvancedAdapterCell { IsEnabled = false, Method = "GetHeaderCell", Object = "" });
			var add = new AdvancedAdapterCell { IsEnabled = true, Method = "GetEditCell", Object = LanguageHelper.GetTranslation(Activity, global::Zenriria.Resource.String.AddGroup) };
			add.Click += cell => Fragment.LoadFragment(new EditGroupFragment(new Group()), FragmentHelper.AddressBookFragmentTag);
			Cells.Add(add);
			// A null Groups list leaves only the header and the add cell.
			foreach (var group in (AddressBook.Groups ?? new List<Group>()).OrderBy(g => g.Name)) {
				var cell = new AdvancedAdapterCell { Id = group.Id, IsEnabled = true, Method = "GetGroupCell", Object = group };
				cell.Click += c => Fragment.LoadFragment(new GroupFragment((Group)c.Object), FragmentHelper.AddressBookFragmentTag);
				Cells.Add(cell);
			}
		}

		public static View GetHeaderCell(Activity activity, ViewGroup parent, string value)
		{
			return AdvancedContactListAdapter.GetHeaderCell(activity, parent, value);
		}

		public static View GetEditCell(Activity activity, ViewGroup parent, string text)
		{
			return AdvancedContactListAdapter.GetEditCell(activity, parent, text);
		}

		public static View GetGroupCell(Activity activity, ViewGroup parent, Group value)
		{
			var cell = new CellContact(activity, value.Name, "");
			cell.ShowArrowNextImage(true);
			return cell;
		}
	}
}
