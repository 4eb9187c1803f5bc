/*
 * Request body for registration calls, serialised with the wire names "wifi", "action" and "ip".
 */
using System;
using System.Runtime.Serialization;

namespace Zenriria.Drarofen
{
	[DataContract]
	public class RegistrationData
	{
		[DataMember(Name = "wifi")]
		public bool OnWifi { get; set; }

		[DataMember(Name = "action")]
		public string Action { get; set; }

		[DataMember(Name = "ip")]
		public string IpAddress { get; set; }
	}
}
