/*
 * Token header holding a type and the Algorithm that GetToken passes to Hash.
 */
using System;
using System.Runtime.Serialization;

namespace Zenriria.Drarofen
{
	[DataContract]
	public class RequestHeader
	{
		[DataMember(Name = "type")]
		public string Type { get; set; }

		[DataMember(Name = "alg")]
		public string Algorithm { get; set; }
	}
}
