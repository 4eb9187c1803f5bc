// The maker's Shared.Models user, address-book and venue models that the core uses (the Shared library
// isn't in the first commit).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared.Core.Interface;
using Shared.Models.Enums;

namespace Shared.Models.User
{
    public class Email
    {
        public int Id { get; set; }
        public string EmailAddress { get; set; }
        public bool IsPrimary { get; set; }
        public EmailStatus Status { get; set; }
    }

    public class User
    {
        public string Name { get; set; }
        public AccountType AccountType { get; set; }
        public List<Email> EmailAddresses { get; set; } = new List<Email>();
        /// <summary>
        /// The primary address wins, then the first listed; an empty list gives null.
        /// </summary>
        [JsonIgnore] public string MainEmailAddress => (EmailAddresses.FirstOrDefault(e => e.IsPrimary) ?? EmailAddresses.FirstOrDefault())?.EmailAddress;
        public bool HasCalendarFeed { get; set; }
        public string CalendarFeedURL { get; set; }
    }
}

namespace Shared.Models.User.Actions.Password
{
    /// <summary>
    /// Holds the three fields as entered; nothing here compares NewPassword with RepeatNewPassword.
    /// </summary>
    public class SetPassword
    {
        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }
        public string RepeatNewPassword { get; set; }
    }
}

namespace Shared.Models.AddressBook
{
    /// <summary>
    /// As an IContact it can go straight into EventDetail.CanAddParticipant and AddParticipant,
    /// which read its Name and EmailAddress.
    /// </summary>
    public class AddressBookContact : IContact
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// A contact lists its groups and a group its contacts; if both sides point at each other,
        /// Newtonsoft's default settings throw on the reference loop when serializing.
        /// </summary>
        public List<AddressBookGroup> Groups { get; set; } = new List<AddressBookGroup>();
    }

    public class AddressBookGroup : IGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<AddressBookContact> Contacts { get; set; } = new List<AddressBookContact>();
        /// <summary>
        /// The explicit IGroup view returns this same list through covariance, with no copy, so
        /// changes to Contacts show through it.
        /// </summary>
        IEnumerable<IContact> IGroup.Contacts => Contacts;
    }

    public class AddressBook
    {
        public List<AddressBookContact> Contacts { get; set; } = new List<AddressBookContact>();
        public List<AddressBookGroup> Groups { get; set; } = new List<AddressBookGroup>();
    }
}

namespace Shared.Models.Locations
{
    using Shared.Models.Event.Location;

    public class LocationCoordinate
    {
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }

    public class Location
    {
        public LocationCoordinate Coordinate { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>
    /// Same Lat/Lng shape as EventLocationGeocode; ToEventLocation copies one into the other.
    /// </summary>
    public class VenueGeocode
    {
        public double? Lat { get; set; }
        public double? Lng { get; set; }
    }

    public class VenueImage
    {
        public string TemplateUrl { get; set; }
    }

    public class Venue
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public string OpeningHours { get; set; }
        public VenueGeocode Geocode { get; set; }
        public List<VenueImage> Images { get; set; } = new List<VenueImage>();
        public bool AddEnabled { get; set; } = true;

        /// <summary>
        /// Carries over only name, address and coordinates, into a new geocode object; the result
        /// has no Key, so RemoveLocation drops it outright, and AddLocation matches it to a listed
        /// entry with equal name and address.
        /// </summary>
        public EventLocation ToEventLocation() => new EventLocation
        {
            Name = Name,
            Address = Address,
            EventLocationGeocode = Geocode == null ? null : new EventLocationGeocode { Lat = Geocode.Lat, Lng = Geocode.Lng },
        };
    }
}
