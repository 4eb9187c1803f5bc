/*
 * Data contracts for the address book, made of contacts and groups, and for the requests that save
 * or remove them, plus two selection wrappers. Groups hold their contacts as full objects, while
 * the save requests flatten membership into ids. EditContact finds which groups hold the contact,
 * and EditGroup lists its contacts' ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Zenriria.Model
{
    [DataContract]
    public class AddressBook : BaseResult
    {
        /// <summary>
        /// Both lists start empty, so a newly built address book can be iterated without null
        /// checks.
        /// </summary>
        public AddressBook()
        {
            Contacts = new List<Contact>();
            Groups = new List<Group>();
        }

        [DataMember(Name = "Contacts")]
        public List<Contact> Contacts { get; set; }

        [DataMember(Name = "Groups")]
        public List<Group> Groups { get; set; }
    }

    [DataContract]
    public class Contact
    {
        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }
    }

    [DataContract]
    public class Group
    {
        public Group()
        {
            Contacts = new List<Contact>();
        }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Contacts")]
        public List<Contact> Contacts { get; set; }
    }

    /// <summary>
    /// A contact to save, with the ids of the groups it belongs to. Id 0 creates it.
    /// </summary>
    [DataContract]
    public class EditContact
    {
        public EditContact(Contact contact, AddressBook addressBook)
        {
            Id = contact.Id;
            Name = contact.Name;
            EmailAddress = contact.EmailAddress;
            // Membership is matched by Id. For example, contact 7, with group 1 holding contacts 7
            // and 9 and group 2 holding contact 3, gets Groups [1]. A null contact or addressBook
            // throws.
            Groups = addressBook.Groups.Where(group => group.Contacts.Any(item => item.Id == contact.Id)).Select(group => group.Id).ToList();
        }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "Groups")]
        public List<int> Groups { get; set; }
    }

    /// <summary>
    /// A group to save, with the ids of its contacts. Id 0 creates it.
    /// </summary>
    [DataContract]
    public class EditGroup
    {
        public EditGroup(Group group, AddressBook addressBook)
        {
            Id = group.Id;
            Name = group.Name;
            // Keeps only the contact ids, in the group's order.
            Contacts = group.Contacts.Select(contact => contact.Id).ToList();
        }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Contacts")]
        public List<int> Contacts { get; set; }
    }

    [DataContract]
    public class RemoveContact
    {
        [DataMember(Name = "Id")]
        public int Id { get; set; }
    }

    [DataContract]
    public class RemoveGroup
    {
        [DataMember(Name = "Id")]
        public int Id { get; set; }
    }

    /// <summary>
    /// SelectContact and SelectGroup have no DataContract; each holds a Selected flag, starting
    /// false, next to the contact or group data.
    /// </summary>
    public class SelectContact
    {
        public string Name { get; set; }

        public string EmailAddress { get; set; }

        public bool Selected { get; set; }
    }

    public class SelectGroup
    {
        public SelectGroup(Group group)
        {
            Name = group.Name;
            // This is the same list object as the group's, not a copy, so a change made through
            // either one shows in both.
            Contacts = group.Contacts;
        }

        public string Name { get; set; }

        public bool Selected { get; set; }

        public List<Contact> Contacts { get; set; }
    }
}
