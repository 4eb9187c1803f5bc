/*
 * Keeps an in-memory list of contacts and groups, built by merging the address book from the
 * business layer with the contacts returned by the contact service, and filters it by
 * case-insensitive substring. Every getter and search calls Initialize first. Initialize loads
 * once under a lock and returns early on later calls. If loading the address book throws, the
 * fallback still adds the service contacts. Results are lazy Where queries, evaluated each time
 * they are enumerated.
 */
namespace Zenriria.Core.Manager.Contacts {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Platform.ICore.Services.Contacts;
    using Shared.BL.Interfaces;
    using Shared.Core.Interface;

    public class ContactsManager : IContactsManager {
        private readonly IAddressBookBL _addressBookBL;
        private readonly IContactsService _contactService;
        /// <summary>
        /// Read and written only inside the lock on _initializing, so concurrent first calls load
        /// the data once.
        /// </summary>
        private bool _initialized;
        private readonly object _initializing = new object();

        public ContactsManager(
            IAddressBookBL addressBookBL,
            IContactsService contactService) {
            this._addressBookBL = addressBookBL;
            this._contactService = contactService;
        }

        public void Initialize() {
            lock (this._initializing) {
                if (this._initialized) {
                    return;
                }

                var contacts = new List<IContact>();
                var groups = new List<IGroup>();
                
                try {
                    // Waits synchronously for the async address book. A failure surfaces here as
                    // an AggregateException from Result and is caught below.
                    var addressBook = Task.Run(async () => await _addressBookBL.GetAddressBook()).Result;

                    if (addressBook.Contacts != null) {
                        contacts.AddRange(addressBook.Contacts);
                    }

                    // GetContacts is called twice: once for the null check and once to add.
                    // Address-book contacts come first in the merged list, and entries present in
                    // both sources are not de-duplicated.
                    if (this._contactService.GetContacts() != null) {
                        contacts.AddRange(this._contactService.GetContacts());
                    }

                    if (addressBook.Groups != null) {
                        groups.AddRange(addressBook.Groups);
                    }
                }
                catch (Exception) {
                    // Fallback path: the service contacts are still added, so the manager has data
                    // even without the address book.
                    if (this._contactService.GetContacts() != null) {
                        contacts.AddRange(this._contactService.GetContacts());
                    }
                }

                this.Contacts = contacts;
                this.Groups = groups;

                // Set only after both collections are assigned. An exception escaping the catch
                // block leaves this false, so the next call tries to load again.
                this._initialized = true;
            }
        }

        /// <summary>
        /// Callers can replace these through the public setters, and a later Initialize does not
        /// reload over them once the flag is set.
        /// </summary>
        public IEnumerable<IContact> Contacts { get; set; }
        public IEnumerable<IGroup> Groups { get; set; }

        public IEnumerable<IContact> GetAllContacts() {
            this.Initialize();

            return this.Contacts;
        }

        public IEnumerable<IGroup> GetAllGroups() {
            this.Initialize();

            return this.Groups;
        }

        public IEnumerable<IGroup> SearchGroup(string query) {
            this.Initialize();

            // A blank or whitespace-only query returns the whole collection unfiltered.
            if (string.IsNullOrWhiteSpace(query)) {
                return this.Groups;
            }

            // Case-insensitive substring match, so "team" matches "Sales Team". Groups with a null
            // Name are excluded because null >= 0 is false.
            return this.Groups?.Where(group => group.Name?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public IEnumerable<IContact> SearchContact(string query) {
            this.Initialize();

            if (string.IsNullOrWhiteSpace(query)) {
                return this.Contacts;
            }

            // Keeps a contact if either its name or its email address contains the query, so "jo"
            // matches a contact named "Joann".
            return this.Contacts?.Where(contact =>
                contact.Name?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0
                || contact.EmailAddress?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public IEnumerable<IContact> SearchContactByName(string query) {
            this.Initialize();

            if (string.IsNullOrWhiteSpace(query)) {
                return this.Contacts;
            }

            // Same match as SearchContact, applied to the name only.
            return this.Contacts?.Where(contact => contact.Name?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public IEnumerable<IContact> SearchContactByEmailAddress(string query) {
            this.Initialize();

            if (string.IsNullOrWhiteSpace(query)) {
                return this.Contacts;
            }

            // Same match applied to the email address only; contacts with no email are excluded.
            return this.Contacts?.Where(x => x.EmailAddress?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
