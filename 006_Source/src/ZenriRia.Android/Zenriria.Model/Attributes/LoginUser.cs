/*
 * Holds sign-in credentials alongside the client version, device type and device token as a data
 * contract, with each property serialized under a member name identical to its property name.
 */
using System;
using System.Runtime.Serialization;
using Zenriria.Core.Enumeration;


namespace Zenriria.Model
{
    [DataContract]
    public class LoginUser
    {
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "Password")]
        public string Password { get; set; }
    
        [DataMember(Name = "Version")]
        public string Version { get; set; }
    
        [DataMember(Name = "DeviceType")]
        public DeviceType DeviceType { get; set; }
    
        [DataMember(Name = "DeviceToken")]
        public string DeviceToken { get; set; } 

    }
}
