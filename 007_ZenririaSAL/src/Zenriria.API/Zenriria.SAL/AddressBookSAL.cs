/*
 * Address book calls to the service: one GET returns the whole book, and the other calls change
 * contacts and groups. For each kind, edit and remove share a path. An edit is a POST to /contact
 * or /group. A removal is a DELETE to the same path with the object as its body. Both return a
 * BaseResult.
 */
namespace Zenriria.SAL {
    using System.Threading.Tasks;
    using Zenriria.Model;

    public class AddressBookSAL : BaseSAL {
        public AddressBookSAL(string publicKey, string language, string userToken) : base(publicKey, language, userToken) {
        }

        /// <summary>
        /// Returns the whole AddressBook in a single request, with no paging.
        /// </summary>
        public async Task<AddressBook> GetAddressBook() {
            return await GetRequest<AddressBook>(_BaseURL + "/addressbook");
        }

        public async Task<BaseResult> EditContact(EditContact editContact) {
            return await PostRequest<BaseResult, EditContact>(_BaseURL + "/addressbook/contact", editContact);
        }

        public async Task<BaseResult> RemoveContact(RemoveContact removeContact) {
            return await DeleteRequest<BaseResult, RemoveContact>(_BaseURL + "/addressbook/contact", removeContact);
        }

        public async Task<BaseResult> EditGroup(EditGroup editGroup) {
            return await PostRequest<BaseResult, EditGroup>(_BaseURL + "/addressbook/group", editGroup);
        }

        public async Task<BaseResult> RemoveGroup(RemoveGroup removeGroup) {
            return await DeleteRequest<BaseResult, RemoveGroup>(_BaseURL + "/addressbook/group", removeGroup);
        }
    }
}
