/*
 * The user's device, stored in SQLite and sent to the server, plus the requests that register and
 * unregister it. Only members marked DataMember go over the wire, so Id, the calendar flag and
 * both sort settings stay on the device.
 */
using System.Runtime.Serialization;
using SQLite;
using Zenriria.Core.Enumeration;

namespace Zenriria.Model
{
    /// <summary>
    /// The device of the user: stored on the device, and sent to the server.
    /// </summary>
    [DataContract]
    public class Device : BaseResult
    {
        /// <summary>
        /// SQLite assigns this on insert, and it is not serialized, so the server never sees it.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [DataMember(Name = "ApplicationGuid")]
        public string ApplicationGuid { get; set; }

        [DataMember(Name = "UserToken")]
        public string UserToken { get; set; }

        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "DeviceToken")]
        public string DeviceToken { get; set; }

        [DataMember(Name = "Version")]
        public string Version { get; set; }

        [DataMember(Name = "DeviceType")]
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Local preferences stored with the device record; without DataMember they are not sent.
        /// </summary>
        public bool HasSeenCalendarOnce { get; set; }

        public SortDateType SortDateType { get; set; }

        public SortLocationType SortLocationType { get; set; }
    }

    /// <summary>
    /// Registration carries the name and email, not the stored ApplicationGuid or UserToken.
    /// </summary>
    [DataContract]
    public class RegisterDevice
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "Version")]
        public string Version { get; set; }

        [DataMember(Name = "DeviceToken")]
        public string DeviceToken { get; set; }

        [DataMember(Name = "DeviceType")]
        public DeviceType DeviceType { get; set; }
    }

    [DataContract]
    public class UnregisterDevice
    {
        public UnregisterDevice(Device device)
        {
            // A null device leaves ApplicationGuid null instead of throwing.
            if (device != null)
            {
                ApplicationGuid = device.ApplicationGuid;
            }
        }

        [DataMember(Name = "ApplicationGuid")]
        public string ApplicationGuid { get; set; }
    }
}
