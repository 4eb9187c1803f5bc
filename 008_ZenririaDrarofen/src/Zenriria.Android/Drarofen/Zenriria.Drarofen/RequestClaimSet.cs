/*
 * Claim set placed in the request token: app, client and version strings, plus "iat" and "exp" as
 * numeric timestamps, each with a DateTime view.
 */
using System;
using System.Runtime.Serialization;

namespace Zenriria.Drarofen
{
	[DataContract]
	public class RequestClaimSet
	{
		[DataMember(Name = "app")]
		public string App { get; set; }

		[DataMember(Name = "client")]
		public string Client { get; set; }

		[DataMember(Name = "app_version")]
		public string AppVersion { get; set; }

		[DataMember(Name = "os_version")]
		public string OsVersion { get; set; }

		[DataMember(Name = "iat")]
		public double IssuedAt { get; set; }

		/// <summary>
		/// Computed on every read and not serialised, since it has no DataMember.
		/// </summary>
		public DateTime IssuedAtDateTime { get { return IssuedAt.TimeStampToDateTime(); } }

		[DataMember(Name = "exp")]
		public double Expires { get; set; }

		public DateTime ExpiresDateTime { get { return Expires.TimeStampToDateTime(); } }
	}
}
