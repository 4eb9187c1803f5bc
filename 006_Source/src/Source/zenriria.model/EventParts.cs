/*
 * Data contracts for the parts of an event as the service exchanges them: organizer, participants,
 * candidate locations with their votes and responses, messages, free key/value properties, and the
 * key pair that EventSAL.GetEvent sends to fetch one event. Only properties marked [DataMember]
 * are serialized, under the name in the attribute. The unmarked flags on EventLocation and
 * EventLocationResponse hold local state only. An EventLocation holds EventLocationResponse items
 * that each carry a ParticipantId and a LocationId, and an EventMessage embeds the full
 * Participant who wrote it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zenriria.Model
{
    [DataContract]
    public class EventOrganizer
    {
        /// <summary>
        /// Each DataMember name repeats the property name, so renaming a property in C# does not
        /// change the JSON field as long as the attribute is left alone.
        /// </summary>
        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        [DataMember(Name = "ParticipantKey")]
        public string ParticipantKey { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Emailaddress")]
        public string Emailaddress { get; set; }
    }

    [DataContract]
    public class Participant
    {
        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Key")]
        public string Key { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Emailaddress")]
        public string Emailaddress { get; set; }

        [DataMember(Name = "Status")]
        public string Status { get; set; }

        /// <summary>
        /// Status is free text in this contract, and no set of allowed values is enforced here.
        /// </summary>
        [DataMember(Name = "IsOrganizer")]
        public bool IsOrganizer { get; set; }
    }

    [DataContract]
    public class EventLocation
    {
        public EventLocation()
        {
            // This empty list is only present on objects built with new. DataContract serializers
            // create instances without running constructors, so a deserialized location whose
            // payload omits Responses has null here.
            Responses = new List<EventLocationResponse>();
        }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Address")]
        public string Address { get; set; }

        [DataMember(Name = "Geocode")]
        public Geocode Geocode { get; set; }

        [DataMember(Name = "Picked")]
        public bool Picked { get; set; }

        /// <summary>
        /// Votes and Percentage are stored as received; nothing here keeps Percentage within 0 to
        /// 100 or consistent with Votes.
        /// </summary>
        [DataMember(Name = "Votes")]
        public int Votes { get; set; }

        [DataMember(Name = "Percentage")]
        public int Percentage { get; set; }

        [DataMember(Name = "Responses")]
        public List<EventLocationResponse> Responses { get; set; }

        /// <summary>
        /// Without [DataMember], this flag and SetFinalLocationCollapsed are neither written nor
        /// read by a DataContract serializer, so they start false on every freshly deserialized
        /// location.
        /// </summary>
        public bool SetFinalLocationSelected { get; set; }

        public bool SetFinalLocationCollapsed { get; set; }
    }

    [DataContract]
    public class Geocode
    {
        /// <summary>
        /// Coordinates are strings, so the code that uses them must parse them and handle the
        /// decimal separator itself.
        /// </summary>
        [DataMember(Name = "Latitude")]
        public string Latitude { get; set; }

        [DataMember(Name = "Longitude")]
        public string Longitude { get; set; }
    }

    [DataContract]
    public class EventLocationResponse
    {
        [DataMember(Name = "ParticipantId")]
        public int ParticipantId { get; set; }

        [DataMember(Name = "LocationId")]
        public int LocationId { get; set; }

        [DataMember(Name = "Score")]
        public int Score { get; set; }

        [DataMember(Name = "Remark")]
        public string Remark { get; set; }

        /// <summary>
        /// Not a DataMember, so this is local-only state that the service never sees.
        /// </summary>
        public bool HasFocus { get; set; }
    }

    [DataContract]
    public class EventMessage
    {
        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Body")]
        public string Body { get; set; }

        [DataMember(Name = "Date")]
        public DateTime Date { get; set; }

        [DataMember(Name = "Deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// The author is embedded as a whole Participant object rather than referenced by an Id.
        /// </summary>
        [DataMember(Name = "Participant")]
        public Participant Participant { get; set; }
    }

    [DataContract]
    public class EventProperty
    {
        [DataMember(Name = "Key")]
        public string Key { get; set; }

        [DataMember(Name = "Value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Either key may be null; EventSAL.GetEvent sends a null key as an empty query value.
    /// </summary>
    [DataContract]
    public class EventKeys
    {
        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        [DataMember(Name = "ParticipantKey")]
        public string ParticipantKey { get; set; }
    }
}
