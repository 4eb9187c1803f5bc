/*
 * Generic result wrapper pairing a payload with error details; the new() constraint limits T to
 * types with a parameterless constructor.
 */
using System.Runtime.Serialization;

namespace Zenriria.Model
{
	[DataContract]
	public class ApiResult<T> where T : new()
	{
		[DataMember (Name = "ErrorMessage")]
		public string ErrorMessage { get; set; }

		[DataMember (Name = "ErrorCode")]
		public string ErrorCode { get; set; }

		[DataMember (Name = "ErrorURL")]
		public string ErrorURL { get; set; }

		[DataMember (Name = "Result")]
		public T Result { get; set; }
	}
}
