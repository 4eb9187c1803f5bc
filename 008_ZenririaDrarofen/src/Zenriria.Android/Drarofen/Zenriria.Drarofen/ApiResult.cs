/*
 * Generic envelope for API responses: an error flag, an error message and the typed payload under
 * "data".
 */
using System.Runtime.Serialization;

namespace Zenriria.Drarofen
{
	[DataContract]
	public class ApiResult<T>
	{
		[DataMember(Name = "error_occurred")]
		public bool ErrorOccurred { get; set; }

		[DataMember(Name = "error_message")]
		public string ErrorMessage { get; set; }

		[DataMember(Name = "data")]
		public T Data { get; set; }
	}
}
