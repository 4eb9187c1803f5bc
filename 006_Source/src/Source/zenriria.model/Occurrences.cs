/*
 * Result of the occurrences call: a BaseResult that carries a list of OccurrenceItem, each a dated
 * entry of an event together with the key pair that opens it. LocationItem is the shape of one hit
 * returned by the location search.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zenriria.Model
{
    [DataContract]
    public class Occurrences : BaseResult
    {
        public Occurrences()
        {
            // The list is empty only on objects made with new. DataContract serializers skip
            // constructors, so a deserialized result whose JSON omits Items holds null.
            Items = new List<OccurrenceItem>();
        }

        [DataMember(Name = "Items")]
        public List<OccurrenceItem> Items { get; set; }
    }

    /// <summary>
    /// A date of one of the user's events.
    /// </summary>
    [DataContract]
    public class OccurrenceItem
    {
        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        [DataMember(Name = "ParticipantKey")]
        public string ParticipantKey { get; set; }

        [DataMember(Name = "Title")]
        public string Title { get; set; }

        [DataMember(Name = "StartDateTime")]
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Nullable, so an occurrence can have no end time, and callers must handle a missing
        /// value.
        /// </summary>
        [DataMember(Name = "EndDateTime")]
        public DateTime? EndDateTime { get; set; }

        [DataMember(Name = "IsAllDay")]
        public bool IsAllDay { get; set; }
    }

    [DataContract]
    public class LocationItem
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Address")]
        public string Address { get; set; }

        /// <summary>
        /// Icon is the string the service sends; LocationSAL.Search returns a list of these items.
        /// </summary>
        [DataMember(Name = "Icon")]
        public string Icon { get; set; }
    }
}
