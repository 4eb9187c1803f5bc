/*
 * Pairs an address book with a group as one settable parameter object.
 */
using Shared.Models.AddressBook;

namespace Zenriria.Core.ViewModels.AddressBook.Parameters
{
    public class EditAddressBookGroupParameter
    {
        public Shared.Models.AddressBook.AddressBook AddressBook { get; set; }
        public AddressBookGroup AddressBookGroup { get; set; }
    }
}
