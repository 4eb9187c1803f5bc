/*
 * Contract for reading contacts and groups: full listings, plus searches by query string, with
 * separate name-only and email-only contact searches.
 */
namespace Zenriria.Core.Manager.Contacts {
    using System.Collections.Generic;
    using Shared.Core.Interface;

    public interface IContactsManager {
        IEnumerable<IContact> GetAllContacts();
        IEnumerable<IContact> SearchContact(string query);
        IEnumerable<IContact> SearchContactByName(string query);
        IEnumerable<IContact> SearchContactByEmailAddress(string query);
        IEnumerable<IGroup> GetAllGroups();
        IEnumerable<IGroup> SearchGroup(string query);
    }
}
