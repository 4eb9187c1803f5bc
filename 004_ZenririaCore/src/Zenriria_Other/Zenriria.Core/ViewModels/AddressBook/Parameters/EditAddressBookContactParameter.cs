/*
 * Pairs an address book with a contact as one settable parameter object.
 */
using Shared.Models.AddressBook;

namespace Zenriria.Core.ViewModels.AddressBook.Parameters
{
    public class EditAddressBookContactParameter
    {
        /// <summary>
        /// Fully qualified because the bare name AddressBook resolves to the enclosing namespace
        /// here.
        /// </summary>
        public Shared.Models.AddressBook.AddressBook AddressBook { get; set; }
        public AddressBookContact AddressBookContact { get; set; }
    }
}
