/*
 * Two modes, Contacts and Groups, numbered 0 and 1 explicitly.
 */
namespace Zenriria.Core.Models.View.AddressBook {
    public enum AddressBookViewMode {
        Contacts = 0,
        Groups = 1,
    }
}
