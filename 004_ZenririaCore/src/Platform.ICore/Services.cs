// The maker's Platform.ICore interfaces of the device services that the core uses (the platform library isn't
// in the first commit); each platform (here: examples/CoreHost) registers its implementations.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Core.Interface;
using Shared.Models.Locations;

namespace Platform.ICore.Permissions
{
    /// <summary>
    /// Unknown is the first member, so a PermissionStatus that was never set reads as Unknown
    /// rather than Denied.
    /// </summary>
    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted,
    }
}

namespace Platform.ICore.Services
{
    public interface INetworkService
    {
        void OpenAppSettings();
        void OpenUrl(string url);
    }
}

namespace Platform.ICore.Services.Calendar
{
    using Platform.ICore.Permissions;

    public class DeviceEvent
    {
        public string Title { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllDay { get; set; }
    }

    /// <summary>
    /// RequestPermissionsAsync is awaited and yields the resulting status, while
    /// GetPermissionStatus returns the current one without awaiting. One GetEvents overload takes a
    /// single day, the other a start and an end.
    /// </summary>
    public interface ICalendarService
    {
        Task<PermissionStatus> RequestPermissionsAsync();
        PermissionStatus GetPermissionStatus();
        IEnumerable<DeviceEvent> GetEvents(DateTime day);
        IEnumerable<DeviceEvent> GetEvents(DateTime start, DateTime end);
    }
}

namespace Platform.ICore.Services.Contacts
{
    using Platform.ICore.Permissions;

    public interface IContactsService
    {
        Task<PermissionStatus> RequestPermissionsAsync();
        IEnumerable<IContact> GetContacts();
    }
}

namespace Platform.ICore.Services.Contacts.Caching
{
    public interface IContactsCacheService
    {
    }

    public class ContactsCacheService : IContactsCacheService
    {
    }
}

namespace Platform.ICore.Services.OpenApp
{
    /// <summary>
    /// URL is the first member, so it is the Type of a new OpenAppModel until one is set.
    /// </summary>
    public enum OpenAppType
    {
        URL,
        App,
    }

    public class OpenAppModel
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public OpenAppType Type { get; set; }
    }

    /// <summary>
    /// The coordinates are nullable, so navigation apps can be asked for a place known only by its
    /// name and address.
    /// </summary>
    public interface IOpenAppService
    {
        IEnumerable<OpenAppModel> GetSharingApps(string title, string url);
        IEnumerable<OpenAppModel> GetNavigationApps(string name, string address, double? latitude, double? longitude);
    }
}

namespace Platform.ICore.Services.Locations
{
    /// <summary>
    /// The Location it yields is the type LocationBL and LocationSAL take as the near position,
    /// where its Coordinate and CountryCode shape the venue queries.
    /// </summary>
    public interface ILocationsService
    {
        Task<Location> GetLocation();
    }
}
