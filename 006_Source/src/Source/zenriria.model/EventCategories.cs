/*
 * Data contracts for event categories; each category's Name travels as "Key", and the collection
 * adds a Categories list to the members inherited from BaseResult.
 */
using Zenriria.Core.Constants;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zenriria.Model
{
	[DataContract]
    public class EventCategory
    {
        [DataMember (Name = "Id")]
        public int Id { get; set; }

		[DataMember (Name = "Key")]
		public string Name { get; set; }

		[DataMember (Name = "Image")]
		public string Image { get; set; }
    }

    [DataContract]
    public class EventCategories : BaseResult
    {
        [DataMember (Name = "Categories")]
        public List<EventCategory> Categories { get; set; }
    }
}
