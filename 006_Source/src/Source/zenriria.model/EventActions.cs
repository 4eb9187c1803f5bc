/*
 * Request bodies for event actions: a participant's availability per date and location, setting
 * the final date, saving or sending an event, posting a message, archiving, deleting, cancelling,
 * opening registration and messaging participants. Organizer actions are keyed by OrganizerKey and
 * participant actions by ParticipantKey. Some constructors copy ids and answers out of the event
 * model, while others hold its lists or the whole detail by reference, so for those the model's
 * state at send time is what goes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zenriria.Core.Constants;

namespace Zenriria.Model
{
    [DataContract]
    public class AvailabilityEdit
    {
        [DataMember(Name = "ParticipantKey")]
        public string ParticipantKey { get; set; }

        /// <summary>
        /// No constructor creates Responses or LocationResponses, so the caller fills both lists.
        /// </summary>
        [DataMember(Name = "Responses")]
        public List<AvailabilityEditResponse> Responses { get; set; }

        [DataMember(Name = "LocationResponses")]
        public List<AvailabilityEditLocationResponse> LocationResponses { get; set; }
    }

    [DataContract]
    public class AvailabilityEditResponse
    {
        /// <summary>
        /// Copies only the date's Id and the response's score and remark, so later changes to
        /// either object do not reach this request.
        /// </summary>
        public AvailabilityEditResponse(EventDate date, Response response)
        {
            DateId = date.Id;
            Score = response.Score;
            Remark = response.Remark;
        }

        [DataMember(Name = "DateId")]
        public int DateId { get; set; }

        [DataMember(Name = "Score")]
        public int Score { get; set; }

        [DataMember(Name = "Remark")]
        public string Remark { get; set; }
    }

    [DataContract]
    public class AvailabilityEditLocationResponse
    {
        /// <summary>
        /// The same copy as for dates, keyed by the location's Id.
        /// </summary>
        public AvailabilityEditLocationResponse(EventLocation location, EventLocationResponse response)
        {
            LocationId = location.Id;
            Score = response.Score;
            Remark = response.Remark;
        }

        [DataMember(Name = "LocationId")]
        public int LocationId { get; set; }

        [DataMember(Name = "Score")]
        public int Score { get; set; }

        [DataMember(Name = "Remark")]
        public string Remark { get; set; }
    }

    /// <summary>
    /// Sets the final date: the picked dates (with the participants scheduled on them) and the picked location.
    /// </summary>
    [DataContract]
    public class SetEvent
    {
        /// <summary>
        /// Dates and Locations are the detail's own lists, not copies, so the picks marked on them
        /// before sending are what is sent. Organizer must not be null.
        /// </summary>
        public SetEvent(EventDetail eventDetail, string remark)
        {
            OrganizerKey = eventDetail.Organizer.OrganizerKey;
            Remark = remark;
            Dates = eventDetail.Dates;
            Locations = eventDetail.Locations;
        }

        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        [DataMember(Name = "Remark")]
        public string Remark { get; set; }

        [DataMember(Name = "Dates")]
        public List<EventDate> Dates { get; set; }

        [DataMember(Name = "Locations")]
        public List<EventLocation> Locations { get; set; }
    }

    /// <summary>
    /// Creates (no organizer key yet) or updates an event; Send sends the invitations, else it is kept as a concept.
    /// </summary>
    [DataContract]
    public class EditEvent
    {
        /// <summary>
        /// Holds the detail itself, so the whole event is serialized under "Event".
        /// </summary>
        public EditEvent(EventDetail eventDetail, bool send)
        {
            Event = eventDetail;
            Send = send;
        }

        [DataMember(Name = "Event")]
        public EventDetail Event { get; set; }

        [DataMember(Name = "Send")]
        public bool Send { get; set; }
    }

    /// <summary>
    /// A message in an event: Id 0 adds it.
    /// </summary>
    [DataContract]
    public class EditMessage
    {
        public EditMessage(EventDetail eventDetail, EventMessage message)
        {
            OrganizerKey = eventDetail.Organizer.OrganizerKey;
            // When the detail has a participant, its key is used; without one, the organizer's own
            // participant key is used. Either way Organizer must be set.
            ParticipantKey = eventDetail.Participant != null ? eventDetail.Participant.Key : eventDetail.Organizer.ParticipantKey;
            Id = message.Id;
            Body = message.Body;
        }

        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        [DataMember(Name = "ParticipantKey")]
        public string ParticipantKey { get; set; }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Body")]
        public string Body { get; set; }
    }

    /// <summary>
    /// Keyed by the participant, not the organizer.
    /// </summary>
    [DataContract]
    public class ArchiveEvent
    {
        [DataMember(Name = "Archive")]
        public bool Archive { get; set; }

        [DataMember(Name = "ParticipantKey")]
        public string ParticipantKey { get; set; }
    }

    [DataContract]
    public class DeleteEvent
    {
        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }
    }

    /// <summary>
    /// Only the organizer key identifies the event; Message goes along with the cancellation.
    /// </summary>
    [DataContract]
    public class CancelEvent
    {
        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    [DataContract]
    public class EnableOpenRegistration
    {
        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }
    }

    /// <summary>
    /// A message from the organizer to the participants with these ids.
    /// </summary>
    [DataContract]
    public class ExtraMessage
    {
        /// <summary>
        /// Participants starts empty and holds numeric participant ids, not keys.
        /// </summary>
        public ExtraMessage()
        {
            Participants = new List<int>();
        }

        [DataMember(Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        /// <summary>
        /// Type picks the recipients as described on ExtraMessageType; General, Reminder and
        /// UpdatedInfo are aliases with the same values as the lower-case names.
        /// </summary>
        [DataMember(Name = "Type")]
        public ExtraMessageType Type { get; set; }

        [DataMember(Name = "Participants")]
        public List<int> Participants { get; set; }

        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }
}
