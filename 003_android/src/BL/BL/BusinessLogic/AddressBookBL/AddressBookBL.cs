using System.Threading.Tasks;
using Zenriria.Core;
using Zenriria.Model;
using Zenriria.SAL;
using ZenririaException = Zenriria.Core.ZenririaException;

namespace Zenriria.BL
{
	/// <summary>
	/// Address book BusinessLogic.
	/// </summary>
	public class AddressBookBL : BaseBL
	{
		private AddressBookSAL AddressBookSAL { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Zenriria.BL.AddressBookBL"/> class.
		/// </summary>
		public AddressBookBL()
		{
			AddressBookSAL = new AddressBookSAL(Environment.GetPublicKey(), Environment.GetLanguage(), UserToken);
		}

		/// <summary>
		/// Get an address book from the server.
		/// </summary>
		/// <returns>The address book model.</returns>
		public async Task<AddressBook> GetAddressBook()
		{
			return await AddressBookSAL.GetAddressBook();
		}

		/// <summary>
		/// Edit a contact 
		/// </summary>
		/// <remarks>
		/// To create a new contact ContactEdit.Id will be 0
		/// </remarks>
		/// <returns>The created AddressBook</returns>
		/// <param name="editContact">Edit contact.</param>
		public async Task<AddressBook> EditContact(EditContact editContact)
		{
			if (string.IsNullOrEmpty(editContact.Name))
			{
				throw new ZenririaException
				{
					Code = Core.Enumeration.ZenririaExceptionCode.NAME
				};
			}
			if (string.IsNullOrEmpty(editContact.EmailAddress))
			{
				throw new Core.ZenririaException
				{
					Code = Core.Enumeration.ZenririaExceptionCode.EMAILADDRESS
				};
			}
			if (!editContact.EmailAddress.ValidateEmail())
			{
				throw new ZenririaException
				{
					Code = Core.Enumeration.ZenririaExceptionCode.EMAILADDRESSINVALID
				};
			}
			editContact.EmailAddress = editContact.EmailAddress.ToLower();
			await AddressBookSAL.EditContact(editContact);

			var addressBook = await GetAddressBook();
			return addressBook;
		}

		/// <summary>
		/// Remove a contact 
		/// </summary>
		/// <returns>The created AddressBook.</returns>
		/// <param name="editContact">Edit contact.</param>
		public async Task<AddressBook> RemoveContact(EditContact editContact)
		{
			if (editContact.Id != 0)
			{
				var removeContact = new RemoveContact
				{
					Id = editContact.Id
				};
				await AddressBookSAL.RemoveContact(removeContact);
			}

			var addressBook = await GetAddressBook();
			return addressBook;
		}

		/// <summary>
		/// Edit a contact group
		/// </summary>
		/// <remarks>
		/// To create a new group EditGroup.Id will be 0
		/// </remarks>
		/// <returns>The created AddressBook.</returns>
		/// <param name="editGroup">Edit group.</param>
		public async Task<AddressBook> EditGroup(EditGroup editGroup)
		{
			if (string.IsNullOrEmpty(editGroup.Name))
			{
				throw new ZenririaException
				{
					Code = Core.Enumeration.ZenririaExceptionCode.GROUPNAMEEMPTY
				};
			}
			await AddressBookSAL.EditGroup(editGroup);

			var addressBook = await GetAddressBook();
			return addressBook;
		}

		/// <summary>
		/// Remove a contact group
		/// </summary>
		/// <remarks>
		/// It is not possible to remove a group that is in use.
		/// </remarks>
		/// <returns>The created AddressBook.</returns>
		/// <param name="editGroup">Edit group.</param>
		public async Task<AddressBook> RemoveGroup(EditGroup editGroup)
		{
			if (editGroup.Id != 0)
			{
				var removeGroup = new RemoveGroup
				{
					Id = editGroup.Id
				};
				await AddressBookSAL.RemoveGroup(removeGroup);
			}

			var addressBook = await GetAddressBook();
			return addressBook;
		}
	}
}
