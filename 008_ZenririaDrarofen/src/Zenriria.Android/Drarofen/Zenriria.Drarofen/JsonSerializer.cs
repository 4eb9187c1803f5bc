using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Zenriria.Drarofen
{
	/// <summary>
	/// JSON of the [DataContract] types that the Drarofen service exchanges.
	/// </summary>
	public static class JsonSerializer
	{
		public static string Serialize(object item)
		{
			using (var stream = new MemoryStream())
			{
				new DataContractJsonSerializer(item.GetType()).WriteObject(stream, item);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static T Deserialize<T>(Stream stream)
		{
			return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
		}
	}
}
