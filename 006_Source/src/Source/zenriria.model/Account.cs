/*
 * Data contracts for the signed-in account and for the requests that add, remove or replace one of
 * its email addresses. Each serialized Name equals its property name, so renaming a property keeps
 * the wire name, while changing a Name string changes it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zenriria.Model
{
    [DataContract]
    public class Account : BaseResult
    {
        /// <summary>
        /// A newly built Account starts with an empty, not null, address list.
        /// </summary>
        public Account()
        {
            EmailAddresses = new List<AccountEmailAddress>();
        }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "MainEmailAddress")]
        public string MainEmailAddress { get; set; }

        [DataMember(Name = "EmailAddresses")]
        public List<AccountEmailAddress> EmailAddresses { get; set; }

        [DataMember(Name = "CalendarFeedURL")]
        public string CalendarFeedURL { get; set; }
    }

    [DataContract]
    public class AccountEmailAddress
    {
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "IsPrimary")]
        public bool IsPrimary { get; set; }
    }

    [DataContract]
    public class AddEmailAddress
    {
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }
    }

    [DataContract]
    public class RemoveEmailAddress
    {
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }
    }

    [DataContract]
    public class EditEmailAddress
    {
        /// <summary>
        /// The old address names the entry to change and the new address is its replacement.
        /// </summary>
        [DataMember(Name = "OldEmailAddress")]
        public string OldEmailAddress { get; set; }

        [DataMember(Name = "NewEmailAddress")]
        public string NewEmailAddress { get; set; }
    }
}
